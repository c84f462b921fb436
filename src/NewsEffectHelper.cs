/*
 * Forwards the animation-end event from this child object to the parent's NewsEffect.
 */
using UnityEngine;

public class NewsEffectHelper : MonoBehaviour {

    NewsEffect newsEffect;
    void Start()
    {
        newsEffect = transform.parent.GetComponent<NewsEffect>();
    }
    public void OnAnimationEnd()
    {
        newsEffect.OnAnimationEnd();
    }
}
