/*
 * Keeps a game-time clock and a shared Stopwatch for counting up or down to a target duration,
 * plus static helpers that split milliseconds into clock parts. StartA must run first, because it
 * seeds the clock and creates the Stopwatch that every counting method uses. CountSet sets the
 * target and restarts the watch. Count is then polled, and on each call it pauses or resumes the
 * watch from the static bIsAppPaused flag.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class MHTime : Singleton<MHTime>
{
    float m_prevTime;
    public static bool bIsAppPaused = false;
    DateTime m_date;
    TimeSpan m_countTime;
    Stopwatch m_stopWatch = null;

    public void	StartA(){
        m_date = DateTime.UtcNow;
        m_prevTime = Time.time;
        m_stopWatch = new Stopwatch();
    }

    void OnDestroy(){
        m_stopWatch = null;
    }

    
    void OnApplicationFocus( bool hasFocus )
    {
        if ( hasFocus )
        {
        }
    }

    
    /// <summary>
    /// Minutes do not wrap at 60. Example: 125430 ms gives "02:05:43".
    /// </summary>
    public static string DisplayTime(int nMS)
    {
        var time = "";
        int totalSeconds = nMS / 1000;
        // Hundredths of a second from the leftover milliseconds: 125430 % 1000 = 430, and 430 / 10
        // = 43.
        int centi = (nMS % 1000) / 10;
        int min = totalSeconds / 60;
        int sec = totalSeconds % 60;

        time += min < 10 ? "0" : "";
        time += min.ToString() + ":";
        time += sec < 10 ? "0" : "";
        time += sec.ToString() + ":";
        time += centi < 10 ? "0" : "";
        time += centi.ToString();

        return time;
    }

    /// <summary>
    /// Splits milliseconds into {hours, minutes, seconds}, with minutes wrapped at 60; for example,
    /// 3725000 ms is 3725 s, which gives {1, 2, 5}.
    /// </summary>
    public static int[] ChangeTimeArray(int nMS)
    {
        int totalSeconds = nMS / 1000;
        int sec = totalSeconds % 60;
        int min = totalSeconds / 60 % 60;
        int hour = totalSeconds / 60 / 60;



        int[] szTime = {hour, min, sec};
            
        return szTime;
    }

    public static long Ticks(){
        // The current tick count reduced modulo 100,000,000, which is one 10-second cycle of
        // 100-ns ticks.
        return (System.DateTime.Now.Ticks-(System.DateTime.Now.Ticks/100000000*100000000));
    }

    public System.DateTime GetTime(){
    	float	curTime = Time.time;
    	// Time.time is scaled game time, so the clock advances by the scaled seconds since the
    	// previous GetTime call and follows Time.timeScale rather than wall-clock UTC.
    	float	timeCount = (curTime - m_prevTime);

		m_date = m_date.AddSeconds( timeCount);
		m_prevTime = Time.time;
		
		return m_date;
    }

    public enum ECountType{
        Up,
        Down
    };

    public float GetStopWatchElapsed(){
        return m_stopWatch.ElapsedMilliseconds;
    }

    public void StopCount(){
        m_stopWatch.Stop();
    }

    public void ReStartCount(){
        m_stopWatch.Reset();
        m_stopWatch.Start();
    }

    public void CountSet(int days, int hours, int minutes, int seconds)
    {
        m_countTime = new TimeSpan(days, hours, minutes, seconds);
        m_stopWatch.Reset();
        m_stopWatch.Start();
    }

    public bool Count( ref TimeSpan timeSpan, ECountType type)
    {
        if (bIsAppPaused)
        {
            m_stopWatch.Stop();
        }
        else
        {
            m_stopWatch.Start();
        }

        // Up reports the elapsed time and Down the remaining time. The remainder is taken before
        // the finish check, so on the last call it can be zero or negative. Both modes finish
        // against m_countTime, so without CountSet that value stays zero and Count returns false
        // at once.
        if( type == ECountType.Up){
            timeSpan = m_stopWatch.Elapsed;
        }
        else if( ECountType.Down == type){
            timeSpan = m_countTime - m_stopWatch.Elapsed;
        }

        if (m_countTime <= m_stopWatch.Elapsed)
        {
            m_stopWatch.Stop();
            return false;
        }
        return true;
    }

    public bool Count(ECountType type)
    {

        if (bIsAppPaused)
        {
            m_stopWatch.Stop();
        }
        else
        {
            m_stopWatch.Start();
        }

        if (m_countTime <= m_stopWatch.Elapsed)
        {
            m_stopWatch.Stop();
            return false;
        }
        return true;
    }
}
