/*
 * Cycles a UISprite through the listed sprite names, advancing one name every 0.3 seconds of game
 * time and wrapping to the first after the last.
 */
using System.Collections.Generic;
using UnityEngine;

internal class AnimationTexture : MonoBehaviour
{
    public UISprite sprite;
    private int index;
    private float time;
    public List<string> spriteName = new List<string>();

    public AnimationTexture()
    {
    }

    private void Start()
    {
        this.sprite.spriteName = this.spriteName[this.index];
    }

    private void Update()
    {
        if ((Time.time - this.time) >= 0.3f)
        {
            this.time = Time.time;
            // This shows the current name before advancing, so name 0, already set in Start, is
            // set again at 0.3 s and stays for about 0.6 s.
            this.sprite.spriteName = this.spriteName[this.index];
            this.index++;
            if (this.index >= this.spriteName.Count)
            {
                this.index = 0;
            }
        }
    }
}
