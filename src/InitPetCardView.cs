/*
 * Fills a card widget from plain values. InitUnionCard sets the name, icon and level for a union.
 * InitPetCard maps a quality code to a frame sprite and a colour-tagged name, a property code to
 * an element sprite, and a grade to a star count, a star tint and a background sprite. HpChange
 * and ChangeBuffIcon update the same card afterwards. All the widget references are public fields
 * that must be assigned before any call. Each call rewrites only the parts it handles, so anything
 * a call skips keeps whatever an earlier call set.
 */
using UnityEngine;
using System.Collections.Generic;
public class InitPetCardView : MonoBehaviour
{
    public UISprite quality;
    public UISprite property;
    public UISprite petIcon;
    public UILabel petCardName;
    public UISlider hpSlider;
    public UILabel level;
    public UIProgressBar expProgressBar;
    public UISprite gradeBg;
    /// <summary>
    /// Star objects for the grade display. Any grade from 1 to 15 turns on up to three of them by
    /// index, so the list needs at least three entries.
    /// </summary>
    public List<GameObject> gradeList = new List<GameObject>();
    /// <summary>
    /// Buff slots filled in order by ChangeBuffIcon. A list longer than this gets cut off at the
    /// slot count.
    /// </summary>
    public List<UISprite> buffIcon = new List<UISprite>();

    /// <summary>
    /// Names longer than four characters are cut to their first three plus "...", so "Golden" (6)
    /// shows as "Gol..." and a four-character name shows whole. A null name throws at the Length
    /// check. Quality, property and grade sprites are left as they were.
    /// </summary>
    public void InitUnionCard(string _unionName, string _unionIcon, int _unionLv)
    {
        if (_unionName.Length > 4)
        {
            petCardName.text = _unionName.Substring(0,3)+"...";
        }
        else
        {
            petCardName.text = _unionName;
        }
        petIcon.spriteName = _unionIcon;
        level.text = _unionLv.ToString();
    }

    /// <summary>
    /// Resets and fills the whole pet card. The four steps are independent, so an unknown quality,
    /// property or grade code changes only its own part.
    /// </summary>
    public void InitPetCard(string _petCardName, int _quality, int _property, string _petIcon, int _grade, int lv)
    {
        // Quality 1 to 10 picks a frame sprite and wraps the name in an NGUI colour tag, with
        // "[-]" closing the colour. Codes 6 to 10 share one red and differ only in their frame.
        // Any other code leaves both the frame and the name text from the previous call.
        switch (_quality)
        {
            case 1:
                quality.spriteName = "QualityWhite01";
                petCardName.text = "[ffffff]" + _petCardName + "[-]";
                break;
            case 2:
                quality.spriteName = "QualityGreen02";
                petCardName.text = "[00f900]" + _petCardName + "[-]";
                break;
            case 3:
                quality.spriteName = "QualityBlue05";
                petCardName.text = "[2b84e2]" + _petCardName + "[-]";
                break;
            case 4:
                quality.spriteName = "QualityPurple03";
                petCardName.text = "[ed3aed]" + _petCardName + "[-]";
                break;
            case 5:
                quality.spriteName = "QualityYellow04";
                petCardName.text = "[fb6c03]" + _petCardName + "[-]";
                break;
            case 6:
                quality.spriteName = "QualityRed06";
                petCardName.text = "[ff250e]" + _petCardName + "[-]";
                break;
            case 7:
                quality.spriteName = "QualityRed07";
                petCardName.text = "[ff250e]" + _petCardName + "[-]";
                break;
            case 8:
                quality.spriteName = "QualityRed08";
                petCardName.text = "[ff250e]" + _petCardName + "[-]";
                break;
            case 9:
                quality.spriteName = "QualityRed09";
                petCardName.text = "[ff250e]" + _petCardName + "[-]";
                break;
            case 10:
                quality.spriteName = "QualityRed10";
                petCardName.text = "[ff250e]" + _petCardName + "[-]";
                break;
            default:
                break;
        }
        // The icon and level are set whatever the quality or property code is.
        petIcon.spriteName = _petIcon;
        level.text = lv.ToString();
        // Property 1 to 4 picks an element sprite. Any other value leaves the previous sprite
        // showing.
        switch (_property)
        {
            case 1:
                property.spriteName = "WaterSystem";
                break;
            case 2:
                property.spriteName = "FireSystem";
                break;
            case 3:
                property.spriteName = "SoilSystem";
                break;
            case 4:
                property.spriteName = "WindSystem";
                break;
            default:
                break;
        }

        // Every star is hidden first. Without this, showing a one-star grade after a three-star
        // one would leave the extra stars lit.
        for (int i = 0; i < gradeList.Count; i++)
        {
            gradeList[i].gameObject.SetActive(false);
        }
        // With no star objects assigned, the grade step is skipped entirely, and gradeBg also
        // keeps its old sprite.
        if (gradeList.Count != 0)
        {
            // Grades come in five tiers of three steps. The star count is (grade-1)%3+1 and the
            // tier (grade-1)/3 picks the tint and background. For example, grade 8 gives tier 2,
            // background "pinjie3", tint (121,255,246)/255 and 2 stars. Grades outside 1 to 15
            // leave all stars hidden and the background unchanged. Each star object needs a
            // UISprite component, or setting the tint throws.
            switch (_grade)
            {
                case 1:
                    for (int i = 0; i < 1; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
                    }
                    gradeBg.spriteName = "pinjie1";
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                    gradeBg.spriteName = "pinjie1";
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                    }
                    gradeBg.spriteName = "pinjie1";
                    break;
                case 4:
                    // Grade 4 starts the second tier, so the count falls back to one star and
                    // switches to the green tint.
                    for (int i = 0; i < 1; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(156 / 255f, 255f/ 255f, 164f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie2";
                    break;
                case 5:
                    for (int i = 0; i < 2; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(156 / 255f, 255f / 255f, 164f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie2";
                    break;
                case 6:
                    for (int i = 0; i < 3; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(156 / 255f, 255f / 255f, 164f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie2";
                    break;
                case 7:
                    for (int i = 0; i < 1; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(121f/255f, 255f / 255f, 246f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie3";
                    break;
                case 8:
                    for (int i = 0; i < 2; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(121f / 255f, 255f / 255f, 246f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie3";
                    break;
                case 9:
                    for (int i = 0; i < 3; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(121f / 255f, 255f / 255f, 246f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie3";
                    break;
                case 10:
                    for (int i = 0; i < 1; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(230f/255f, 122f / 255f, 255f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie4";
                    break;
                case 11:
                    for (int i = 0; i < 2; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(230f / 255f, 122f / 255f, 255f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie4";
                    break;
                case 12:
                    for (int i = 0; i < 3; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(230f / 255f, 122f / 255f, 255f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie4";
                    break;
                case 13:
                    for (int i = 0; i < 1; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(1f, 215f / 255f, 128f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie5";
                    break;
                case 14:
                    for (int i = 0; i < 2; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(1f, 215f / 255f, 128f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie5";
                    break;
                case 15:
                    for (int i = 0; i < 3; i++)
                    {
                        gradeList[i].SetActive(true);
                        gradeList[i].GetComponent<UISprite>().color = new Color(1f, 215f / 255f, 128f / 255f, 1f);
                    }
                    gradeBg.spriteName = "pinjie5";
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Sets the slider to the current share of health. For example, hp 30 and maxHp 120 give 0.25.
    /// Because the division is in float, a maxHp of 0 gives infinity or NaN and no exception.
    /// </summary>
    public void HpChange(int hp, int maxHp)
    {
        hpSlider.value = (float)hp / maxHp;
    }

    /// <summary>
    /// Hides every slot, then shows one slot per name in list order. An empty list leaves all slots
    /// hidden, and a null list throws.
    /// </summary>
    public void ChangeBuffIcon(List<string> _buffIconList)
    {
        for (int i = 0; i < buffIcon.Count;i++)
        {
            buffIcon[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _buffIconList.Count; i++)
        {
            // Stops once the names run past the last slot, so with 3 slots and 5 names only the
            // first 3 show.
            if (i > buffIcon.Count - 1)
            {
                return;
            }
            buffIcon[i].spriteName = _buffIconList[i];
            buffIcon[i].gameObject.SetActive(true);
        }
    }
}
