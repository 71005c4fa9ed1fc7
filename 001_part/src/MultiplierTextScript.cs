/*
 * Shows "+score" at the position of the object tagged "Shot" and clears the text 0.75 s after each
 * call.
 */
using System;
using UnityEngine;
[Serializable]
public class MultiplierTextScript : MonoBehaviour
{
    public TextMesh textMesh;
    public GameObject ball;
    public virtual void Start()
    {
        textMesh = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
    }

    public virtual void Update()
    {
    }

    public virtual void UpdateMultiplier(int score)
    {
        // Needs an object tagged "Shot". If there are several, FindGameObjectWithTag returns just
        // one of them.
        ball = GameObject.FindGameObjectWithTag("Shot");
        gameObject.transform.position = ball.transform.position;
        textMesh.text = "+" + score;
        Invoke("UpdateMultiplierInvoke", 0.75f);
    }

    public virtual void UpdateMultiplierInvoke()
    {
        textMesh.text = string.Empty;
    }
}
