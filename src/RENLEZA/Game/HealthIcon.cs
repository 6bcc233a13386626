/*
 * Fades a UISprite out after HideAndDestroy is called, lowering its alpha by hideSpeed per second
 * and destroying the GameObject once alpha reaches zero. With hideSpeed 2 and full alpha, this
 * takes half a second.
 */
using UnityEngine;

namespace RENLEZA.Game
{
    public class HealthIcon : MonoBehaviour
    {
        public float hideSpeed;

        bool hideAndDestroy;

        UISprite sprite;

        void Awake()
        {
            sprite = GetComponent<UISprite>();
        }

        public void HideAndDestroy()
        {
            hideAndDestroy = true;
        }

        void Update()
        {
            if (hideAndDestroy)
            {
                Color color = sprite.color;
                sprite.color = new Color(color.r, color.g, color.b, color.a - hideSpeed * Time.deltaTime);
                if (sprite.color.a <= 0f)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
