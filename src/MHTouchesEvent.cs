/*
 * Turns per-frame input into touch callbacks. Start allocates the buffers and launches a coroutine
 * that polls once per frame. On the Windows player and editor, mouse button 0 stands in for a
 * single touch. On other platforms the single-touch path follows finger 0, or, when m_bMultiTouch
 * is set, the multi-touch path reports all fingers in per-phase batches. Each callback slot holds
 * one handler, because the setters assign rather than add, and an unset slot is skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHTouchesEvent : Singleton<MHTouchesEvent> {

	public delegate void OnCallbackTouch(float x, float y);
	
	BetterList<Touch> m_touchesList;
    BetterList<STouchData> m_touchesListBegan;
    BetterList<STouchData> m_touchesListEnded;
    BetterList<STouchData> m_touchesListMoved;
	
	event OnCallbackTouch CallbackTouchBegan;
	event OnCallbackTouch CallbackTouchEnded;
	event OnCallbackTouch CallbackTouchMoved;



    public delegate void OnCallbackTouches(STouchData[] touchData);

    event OnCallbackTouches CallbackTouchesBegan;
    event OnCallbackTouches CallbackTouchesEnded;
    event OnCallbackTouches CallbackTouchesMoved;


    STouchData m_touchData;


    void Start () {
        m_touchesList = new BetterList<Touch>();
        m_touchesListBegan = new BetterList<STouchData>();
        m_touchesListEnded = new BetterList<STouchData>();
        m_touchesListMoved = new BetterList<STouchData>();

        m_touchData = new STouchData();

		StartCoroutine (CoroutineUpdateEvent());
	}

    /// <summary>
    /// Ascending fingerId comparison for BetterList.Sort, so batches list fingers in ID order; for
    /// example, 2, 0, 1 becomes 0, 1, 2.
    /// </summary>
    public int SortFingerId(Touch t1, Touch t2)
    {
        return t1.fingerId.CompareTo(t2.fingerId);
    }


    /// <summary>
    /// Groups this frame's touches by phase in fingerId order and hands each non-empty group to its
    /// handler; all lists are cleared before returning, so nothing carries into the next frame.
    /// </summary>
    public void MultiTouchEventDevice()
    {
        int nTouchCount = Input.touchCount;

        if( nTouchCount == 0 )
            return;

        STouchData touchData = m_touchData;

        for (int i = 0; i < nTouchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            m_touchesList.Add( touch );
        }

        m_touchesList.Sort(SortFingerId);

        // Indexing up to nTouchCount matches the list only because the list is cleared at the end
        // of every call that gets past the early return.
        for (int i = 0; i < nTouchCount; i++)
        {
            Touch touch = m_touchesList[i];

            // Only Began, Ended and Moved are collected; Stationary and Canceled touches are
            // dropped.
            if( touch.phase == TouchPhase.Began )
            {
                touchData.x = touch.position.x;
                touchData.y = touch.position.y;
                touchData.fingerId = touch.fingerId;
                m_touchesListBegan.Add(touchData);

            }else if( touch.phase == TouchPhase.Ended ){
                
                touchData.x = touch.position.x;
                touchData.y = touch.position.y;
                touchData.fingerId = touch.fingerId;
                m_touchesListEnded.Add(touchData);

            }else if( touch.phase == TouchPhase.Moved ){

                touchData.x = touch.position.x;
                touchData.y = touch.position.y;
                touchData.fingerId = touch.fingerId;
                m_touchesListMoved.Add(touchData);
            }
        }

        // Empty phases are not reported, so each batch handler runs at most once per frame.
        if( CallbackTouchesBegan != null && 0 < m_touchesListBegan.Count )
            CallbackTouchesBegan( m_touchesListBegan.ToArray() );
        if( CallbackTouchesEnded != null && 0 < m_touchesListEnded.Count )
            CallbackTouchesEnded( m_touchesListEnded.ToArray() );
        if( CallbackTouchesMoved != null && 0 < m_touchesListMoved.Count )
            CallbackTouchesMoved( m_touchesListMoved.ToArray() );

        m_touchesList.Clear();

        m_touchesListBegan.Clear();
        m_touchesListEnded.Clear();
        m_touchesListMoved.Clear();
    }



    public void SingleTouchEventDevice()
    {
        int nTouchCount = Input.touchCount;

        if( nTouchCount == 0 )
            return;


        for( int i = 0; i < nTouchCount; ++i )
        {
                 Touch touch = Input.GetTouch(i);
                // Only the touch with fingerId 0 is reported, and the loop stops at it. Other
                // fingers never raise callbacks, and nothing fires while finger 0 is absent.
                if( touch.fingerId == 0 ){
                    if( touch.phase == TouchPhase.Began ){
                        if( CallbackTouchBegan != null ){
                            CallbackTouchBegan(touch.position.x, touch.position.y );
                        }
                    }else if( touch.phase == TouchPhase.Ended ){
                        if( CallbackTouchEnded != null ){
                            CallbackTouchEnded( touch.position.x, touch.position.y );
                        }
                    }else if( touch.phase == TouchPhase.Moved ){
                        if( CallbackTouchMoved != null ){
                            CallbackTouchMoved( touch.position.x, touch.position.y );
                        }
                    }
                    break;
                }
        }
    }

	public void TouchEventWin()
    {
		if(Input.GetMouseButtonDown(0)){
			// m_bMouseState records that the button is held, so later frames keep sending Moved
			// until release.
			m_bMouseState = true;
			if( CallbackTouchBegan != null )
                CallbackTouchBegan(Input.mousePosition.x, Input.mousePosition.y);
		}else if(Input.GetMouseButtonUp(0)){
			m_bMouseState = false;
			if( CallbackTouchEnded != null )
                CallbackTouchEnded(Input.mousePosition.x, Input.mousePosition.y);
		}
		
		// Moved fires on every frame the button is held, whether or not the pointer moved. It also
		// fires on the press frame, right after Began.
		if( m_bMouseState == true )
			if( CallbackTouchMoved != null )
                CallbackTouchMoved(Input.mousePosition.x, Input.mousePosition.y);
	}


	bool m_bMouseState = false;
	bool m_bMultiTouch = false;

    public IEnumerator CoroutineUpdateEvent()
    {
		while( true ){
            if( Application.platform == RuntimePlatform.WindowsPlayer ||
					Application.platform == RuntimePlatform.WindowsEditor )
            {
            	TouchEventWin();
            }else{

                
                // m_bMultiTouch starts false, so the single-touch path runs unless the field is
                // changed.
                if( !m_bMultiTouch )
                {
                    SingleTouchEventDevice();
                }
                else
                {
                    MultiTouchEventDevice();
                }
            }
			
			// Yielding null resumes the loop on the next frame, so input is polled once per frame.
			yield return null;
		}
    }

    /// <summary>
    /// Replaces any earlier handler; passing null disables the callback, because each call site
    /// checks for null.
    /// </summary>
    public void SetCallbackTouchBegan(OnCallbackTouch callback){
		CallbackTouchBegan = callback;
	}

    public void SetCallbackTouchEnded(OnCallbackTouch callback){
		CallbackTouchEnded = callback;
	}

    public void SetCallbackTouchMoved(OnCallbackTouch callback){
		CallbackTouchMoved = callback;
	}

    public void SetCallbackTouchesBegan(OnCallbackTouches callback){
        CallbackTouchesBegan = callback;
    }

    public void SetCallbackTouchesEnded(OnCallbackTouches callback){
        CallbackTouchesEnded = callback;
    }

    public void SetCallbackTouchesMoved(OnCallbackTouches callback){
        CallbackTouchesMoved = callback;
    }
}
