/*
 * Sets up a rules popup. On Awake it attaches itself under the UI camera, and InitRule then fills
 * one label with the rule lines from the config table chosen by a type code.
 */
using UnityEngine;

public class InitRulePanel : MonoBehaviour 
{
    public UILabel describe;
    // Use this for initialization
    void Awake () 
    {
        // Reparenting keeps the world transform, so local position, scale and rotation are reset
        // afterwards. This places the panel at the camera's origin at unit scale, whatever
        // transform it had when it was created.
        gameObject.transform.parent = Globe.UICamera.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
	}

    /// <summary>
    /// Type codes 1001, 1003 and 1006 to 1009 each pick a rule table. Any other code leaves the
    /// label text unchanged. Each table is read by index from 0 to Count-1, so it needs an entry at
    /// every one of those indices.
    /// </summary>
    public void InitRule(int _type)
    {
        switch (_type)
        {
            case 1001:
                for (int i = 0; i < _BaseData.BaseData.dict_ArenaRuleConfig.Count; i++)
                {
                    // The first line replaces the label text rather than appending, so calling
                    // again never stacks old rules. Later lines are joined with newlines, so
                    // entries A, B, C give "A\nB\nC". An empty table leaves the old text in place.
                    if (i == 0)
                    {
                        describe.text = _BaseData.BaseData.dict_ArenaRuleConfig[i];
                    }
                    else
                    {
                        describe.text = describe.text + "\n" + _BaseData.BaseData.dict_ArenaRuleConfig[i];
                    }
                }
                break;
            case 1003:
                for (int i = 0; i < _BaseData.BaseData.dict_SectiontestRuleConfig.Count; i++)
                {
                    if (i == 0)
                    {
                        describe.text = _BaseData.BaseData.dict_SectiontestRuleConfig[i];
                    }
                    else
                    {
                        describe.text = describe.text + "\n" + _BaseData.BaseData.dict_SectiontestRuleConfig[i];
                    }
                }
                break;
            case 1006:
                for (int i = 0; i < _BaseData.BaseData.dict_DiggingRuleConfig.Count; i++)
                {
                    if (i == 0)
                    {
                        describe.text = _BaseData.BaseData.dict_DiggingRuleConfig[i];
                    }
                    else
                    {
                        describe.text = describe.text + "\n" + _BaseData.BaseData.dict_DiggingRuleConfig[i];
                    }
                }
                break;
            case 1007:
                for (int i = 0; i < _BaseData.BaseData.dict_UnionActivityRuleConfig.Count; i++)
                {
                    if (i == 0)
                    {
                        describe.text = _BaseData.BaseData.dict_UnionActivityRuleConfig[i];
                    }
                    else
                    {
                        describe.text = describe.text + "\n" + _BaseData.BaseData.dict_UnionActivityRuleConfig[i];
                    }
                }
                break;
            case 1008:
                for (int i = 0; i < _BaseData.BaseData.dict_BoxingMatchRuleConfig.Count; i++)
                {
                    if (i == 0)
                    {
                        describe.text = _BaseData.BaseData.dict_BoxingMatchRuleConfig[i];
                    }
                    else
                    {
                        describe.text = describe.text + "\n" + _BaseData.BaseData.dict_BoxingMatchRuleConfig[i];
                    }
                }
                break;
            case 1009:
                for (int i = 0; i < _BaseData.BaseData.dict_ExcitationRuleConfig.Count; i++)
                {
                    if (i == 0)
                    {
                        describe.text = _BaseData.BaseData.dict_ExcitationRuleConfig[i];
                    }
                    else
                    {
                        describe.text = describe.text + "\n" + _BaseData.BaseData.dict_ExcitationRuleConfig[i];
                    }
                }
                break;
            default:
                break;
        }
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
