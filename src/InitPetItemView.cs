/*
 * Fills one pet entry in a list. It shows a death mark when the player's copy of the pet has no
 * health during a SectionTest battle. It also sets the icon and quality sprites, the level, an
 * in-battle badge, grade stars tinted by tier, and an experience bar read from the level
 * experience table. The death mark, the badge and the slider are each checked for null before use,
 * so a prefab can leave any of them unassigned. The icon, quality sprite, level label and star
 * list are used without checks and must be assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitPetItemView : MonoBehaviour
{
    public UISprite iconSprite;
    public UISprite qualitySprite;
    public UISprite isInBattle;
    public UILabel level;
    public UISlider slider;
    public GameObject haveDieMark;

    /// <summary>
    /// Star sprites shown for the grade. Grades 1 to 15 index up to three entries, so the list
    /// needs at least three.
    /// </summary>
    public List<UISprite> gradeSpriteList = new List<UISprite>();


    void Start()
    {

    }

    /// <summary>
    /// Each call fully redraws the item, so a pooled or reused item shows no state from its
    /// previous pet.
    /// </summary>
    public void InitPetItem(int _petID,string _petName, string _petIcon, int _quality, int _grade, bool _isHave, bool _isInBattle, int _level,int _exp)
    {
        if (haveDieMark!=null)
        {
            // Looks the pet up by ID in the player's card collection. The mark shows only when
            // both conditions hold; in any other battle type a dead pet is shown without the mark.
            if (MainPlayer.mainPlayer.allPetCard[_petID].HP <= 0 && MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
            {
                haveDieMark.SetActive(true);
            }
            else
            {
                haveDieMark.SetActive(false);
            }
        }
        // Restores opaque white on each call, so a tint set elsewhere on this item does not carry
        // over.
        iconSprite.color = new Color(1f,1f,1f,1f);
        qualitySprite.color = new Color(1f,1f,1f,1f);
        iconSprite.spriteName = _petIcon;
        // The quality sprite is named by the bare quality number, so quality 3 uses the sprite
        // "3".
        qualitySprite.spriteName = _quality.ToString();
        // Hides all stars before the grade step lights the right number of them.
        for (int i = 0; i < gradeSpriteList.Count; i++)
        {
            gradeSpriteList[i].gameObject.SetActive(false);
        }
        level.gameObject.SetActive(true);
        // Level is wrapped in a white NGUI colour tag and shown even if it was hidden before.
        level.text = "[ffffff]" + _level + "[-]";
        if(isInBattle!=null)
        {
            if(_isInBattle)
            {
                isInBattle.gameObject.SetActive(true);
            }
            else
            {
                isInBattle.gameObject.SetActive(false);
            }
        }
        // Uses the same tiering as the pet card: stars = (grade-1)%3+1, with the tint changing
        // every three grades. Grade 11, for example, gives 2 stars in the purple tint
        // (230,122,255)/255. There is no empty-list check here, so grades 1 to 15 throw if fewer
        // stars are assigned than needed. Other grades show none.
        switch (_grade)
        {
            case 1:
                for (int i = 0; i < 1; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            case 4:
                for (int i = 0; i < 1; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(156 / 255f, 255f / 255f, 164f / 255f, 1f);
                }
                break;
            case 5:
                for (int i = 0; i < 2; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(156 / 255f, 255f / 255f, 164f / 255f, 1f);
                }
                break;
            case 6:
                for (int i = 0; i < 3; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(156 / 255f, 255f / 255f, 164f / 255f, 1f);
                }
                break;
            case 7:
                for (int i = 0; i < 1; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(121f / 255f, 255f / 255f, 246f / 255f, 1f);
                }
                break;
            case 8:
                for (int i = 0; i < 2; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(121f / 255f, 255f / 255f, 246f / 255f, 1f);
                }
                break;
            case 9:
                for (int i = 0; i < 3; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(121f / 255f, 255f / 255f, 246f / 255f, 1f);
                }
                break;
            case 10:
                for (int i = 0; i < 1; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(230f / 255f, 122f / 255f, 255f / 255f, 1f);
                }
                break;
            case 11:
                for (int i = 0; i < 2; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(230f / 255f, 122f / 255f, 255f / 255f, 1f);
                }
                break;
            case 12:
                for (int i = 0; i < 3; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(230f / 255f, 122f / 255f, 255f / 255f, 1f);
                }
                break;
            case 13:
                for (int i = 0; i < 1; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(1f, 215f / 255f, 128f / 255f, 1f);
                }
                break;
            case 14:
                for (int i = 0; i < 2; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(1f, 215f / 255f, 128f / 255f, 1f);
                }
                break;
            case 15:
                for (int i = 0; i < 3; i++)
                {
                    gradeSpriteList[i].gameObject.SetActive(true);
                    gradeSpriteList[i].GetComponent<UISprite>().color = new Color(1f, 215f / 255f, 128f / 255f, 1f);
                }
                break;
            default:
                break;
        }
        // The bar is the earned experience divided by the amount needed at this level. For
        // example, 50 of 200 gives 0.25. A level missing from the table shows an empty bar, and a
        // table value of 0 gives infinity or NaN.
        if (slider != null)
        {
            if (_BaseData.BaseData.dict_petUpLevelExp.ContainsKey(_level))
            {
                slider.value = (float)_exp / (float)_BaseData.BaseData.dict_petUpLevelExp[_level];
            }
            else
            {
                slider.value = 0;
            }
        }
    }
}
