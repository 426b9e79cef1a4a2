/*
 * Short-lived effect: Awake scales it to 200×200, and Start hides it 0.15 seconds later through a
 * name-based Invoke of Hide.
 */
using UnityEngine;

public class PrefabBulletAnim : MonoBehaviour
{
    void Awake()
    {
        this.transform.localScale = new Vector3(200, 200, 1);
    }

    // Use this for initialization
    void Start ()
    {
        Invoke("Hide", 0.15f);
    }
    
    public void Hide ()
    {
        this.gameObject.SetActive(false);
    }
}
