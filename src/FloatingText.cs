/*
 * Shows a text label that rises at speed units per second and destroys its GameObject once
 * lifetime seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    public string text;
    public float speed;
    public float lifetime;

    float deathTime;

    public bool isRed
    {
        // Write-only: true colours the child Text red, false colours it green.
        set
        {
            if(value)
                GetComponentInChildren<Text>().color = Color.red;
            else
                GetComponentInChildren<Text>().color = Color.green;
        }
    }

    void Start()
    {
        // The end time is fixed here, so changing lifetime after Start has no effect.
        deathTime = Time.time + lifetime;
        GetComponentInChildren<Text>().text = text; 
    }

    void Update()
    {
        transform.position += Vector3.up * speed * Time.deltaTime;
        if (deathTime <= Time.time)
        {
            Destroy(gameObject);
        }
    }
}
