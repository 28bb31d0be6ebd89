/*
 * One piece of a shot trail: it enlarges its animated sprite to three times size, and when the
 * clip finishes, the completion callback destroys the sprite and the object.
 */
using UnityEngine;


public class ShotFragment : MonoBehaviour {
    private tk2dAnimatedSprite m_sprite;
    private float t = 0;


    private void AnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        Destroy(m_sprite);
        Destroy(gameObject);
        Destroy(this);
    }

    // Use this for initialization
    void Start()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        m_sprite.animationCompleteDelegate = AnimationComplete;

        float scalar = 3.0f;
        m_sprite.transform.localScale = new Vector3(scalar, scalar, scalar);
    }
}
