/*
 * Plays a sprite-sheet animation on this object's UITexture by stepping its uvRect through a
 * columns-by-rows grid at framesPerSecond, wrapping to the first cell. The loop stops once the
 * texture is gone, and StartUpdate restarts it.
 */
using UnityEngine;
using System.Collections;

class AnimateTiledTexture : MonoBehaviour
{
    public int columns = 4;

    public int rows = 4;

    public float framesPerSecond = 10f;

    UITexture tex;
    private int index=0;
    void Start()
    {
        tex = gameObject.GetComponent<UITexture>();
        tex.uvRect = new Rect(1.0f / columns, 1.0f / rows, 1.0f / columns, 1.0f / rows);
        StartCoroutine("updateTiling");
    }

    public void StartUpdate()
    {
        StopCoroutine("updateTiling");
        StartCoroutine("updateTiling");
    }

    IEnumerator updateTiling()
    {
        while (true)
        {
            index++;
            if (index >= rows *  columns)
            {
                index = 0;
            }
            if (tex == null)
            {
                break;
            }
            // The x offset is the fractional part of index / columns, and the y offset is the
            // whole row over rows: with 4 columns, index 6 gives 1.5 - 1 = 0.5 and 1 / 4 = 0.25.
            tex.uvRect = new Rect((float)index / (float)columns - index / columns, (float)(index / columns) / (float)rows, 1.0f / columns, 1.0f / rows);

            yield return new WaitForSeconds(1.0f / framesPerSecond);
        }
    }
}
