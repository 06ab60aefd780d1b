/*
 * Base for start-only HUD buttons. Each lives for lifeTime seconds, or until any sibling is used,
 * then drops its collider and fades its sprites over fadeTime before destroying itself. Subclasses
 * check alive in OnClick.
 */
using UnityEngine;

public class HUDBtnStartOnly : MonoBehaviour
{
    public float lifeTime;
    public float fadeTime;
    protected float timeLeft;
    protected bool alive;

	// Use this for initialization
	void Start()
    {
        this.timeLeft = this.lifeTime;
        this.alive = true;
	}
	
	// Update is called once per frame
	void Update()
    {
        this.timeLeft -= Time.deltaTime;

        if (this.alive)
        {
            if (this.timeLeft <= 0)
            {
                KillButton();
            }
        }
        else
        {
            if (this.timeLeft <= 0)
            {
                GameObject.Destroy(this.gameObject);
            }
            else
            {
                // After KillButton, timeLeft counts down from fadeTime, so alpha falls from 1 to
                // 0. For example, fadeTime 0.5 with 0.25 left gives 0.5.
                UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>();
                foreach (UISprite sprite in sprites)
                {
                    sprite.alpha = (this.timeLeft / this.fadeTime);
                }
            }
        }
	}

    protected void KillSiblingButtons()
    {
        Transform parent = this.transform.parent;

        // Every child of the parent is included, the calling button too, so it fades along with
        // its siblings.
        for (int i = 0; i < parent.childCount; i++)
        {
            HUDBtnStartOnly HUDButton = parent.GetChild(i).GetComponent<HUDBtnStartOnly>();
            if (HUDButton != null)
            {
                HUDButton.KillButton();
            }
        }
    }

    private void KillButton()
    {
        this.alive = false;
        this.timeLeft = this.fadeTime;

        if (this.gameObject.collider != null)
		{
        GameObject.Destroy(this.gameObject.collider);
		}
    }
}
