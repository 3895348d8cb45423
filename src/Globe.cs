/*
 * Holds process-wide static state and helpers shared by the game's scripts. This includes
 * references to UI panels, audio and effect caches reached through the class name, base URLs and
 * small string utilities. The parsers split config strings on commas or dots. The loading-panel
 * toggles are null-safe, the head-image lookup maps a job and sex pair to an asset id, and the
 * hash helper turns text into a lowercase hex MD5 digest. The class does not derive from
 * MonoBehaviour, so nothing here runs by itself, and every field keeps its value until some script
 * overwrites it.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.Text;

public class Globe {

    /// <summary>
    /// Panel references start null and are filled by the scripts that own the panels;
    /// InitializeGame, for example, assigns tipsPanel in its Awake. Readers should check for null
    /// first, as the loading-panel helpers below do.
    /// </summary>
    public static GameObject ArenaPanel = null;
    public static GameObject FightPanel = null;
    public static GameObject ShowStoryPanel;
    public static GameObject AccountPanel = null;
    /// <summary>
    /// Base URLs for requests; InitializeGame appends ':7000' and a path to clientIP to fetch the
    /// server Version.txt, resource files and install packages.
    /// </summary>
    public static string serverIP = "http://203.0.113.1:8011/PHp/";
    public static string clientIP = "http://203.0.113.2";
    public static string serverListIp = "http://203.0.113.3";
    public static string arenaMyId = string.Empty;
    public static string arenaHeId = string.Empty;
    public static string accountResult = string.Empty;
    public static GameObject BagPanel = null;
    public static GameObject SmeltingPanel = null;
    public static GameObject PetBagPanel = null;
    public static GameObject EmBattlePanel = null;
    public static GameObject AdventurePanel = null;
    public static GameObject AdventureDesPanel = null;
    public static GameObject RewardPanel = null;
    public static GameObject gameCore = null;
    public static GameObject LoadingPanel = null;
    public static GameObject tipsPanel = null;
    public static GameObject UICamera = null;
    public static GameObject MainPanel = null;
    public static GameObject ShopPanel = null;
    public static GameObject SparShopPanel = null;
    public static GameObject BoxPanel = null;
    public static GameObject TaskPanel = null;
    public static GameObject AcitvePanel = null;
    public static GameObject JoinUnionPanel = null;
    public static GameObject MyUnionPanel = null;
    public static GameObject EmailPanel = null;
    public static GameObject SectionTestPanel = null;
    public static GameObject DiggingsPanel = null;
    public static GameObject CreatCharPanel = null;
    public static UISlider LoadUiProgressBar = null;
    public static GameObject InitializePanel = null;
    public static GameObject LoginPanel = null;
    public static GameObject SignPanel = null;
    public static GameObject SignMagic = null;
    public static GameObject GuidePanel = null;
    public static GameObject FestivalActivityPanel = null;
    public static GameObject ActivityGuidePanel = null;
    public static GameObject MallPanel = null;
    public static GameObject RoleBaseInfoPanel = null;
    public static GameObject VipDesPanel = null;
    public static GameObject UnionShopPanel = null;
    public static GameObject ExpeditionPanel = null;
    public static GameObject UnionBuildPanel = null;
    public static GameObject ExpeditionSelectBossPanel = null;
    public static GameObject BaseWarSelectPanel = null;
    public static GameObject BaseWarBattlePanel = null;
    public static GameObject ItemTipsPanel = null;
    public static GameObject RulePanel = null;
    public static GameObject UnionAccountPanel = null;
    public static GameObject BoxingMatchPanel = null;
    public static GameObject StarSoulPanel = null;
    public static GameObject StarSoulStudyPanel = null;
    public static GameObject ExcitationPanel = null;
    public static GameObject PetBattlePanel =null;
    public static GameObject PetBattleAccountPanel;
    public static GameObject GetNewPetPanel = null;
    public static GameObject CharLevelUpPanel = null;
    public static GameObject AddPanel = null;

    /// <summary>
    /// Root URL prefix for bundled resources. It is read and written through InitializeGame's
    /// filePath property and stays empty until that class's Start or CheckInitVersion sets a
    /// platform-specific value.
    /// </summary>
    public static string filePath = string.Empty;
    public static AudioSource BackGroundAudio = null;
    public static List<AudioClip> AllBackGroundAudio = new List<AudioClip>();
    /// <summary>
    /// Name-keyed caches shared across scripts; Dictionary.Add throws on a duplicate key, so
    /// writers need the indexer or a ContainsKey check.
    /// </summary>
    public static Dictionary<string, AudioClip> AllBattleAudio = new Dictionary<string, AudioClip>();
    public static Dictionary<string, GameObject> allMagicObject = new Dictionary<string, GameObject>();
    public static Dictionary<string, GameObject> allSceneMagicObject = new Dictionary<string, GameObject>();
    public static Dictionary<string, Texture2D> allBackGroundTexture = new Dictionary<string, Texture2D>();
    public static GameObject PlundSuccess = null;
    public static GameObject BoxingMatchSuccess = null;

    public static GuideView guide_View;
    void Start()
    {
    }


    /// <summary>
    /// Splits a string into one-character strings per UTF-16 unit, so "ab" gives ["a","b"]. An
    /// empty string gives an empty list, and null throws when Length is read.
    /// </summary>
    public static List<string> GetList (string _string)
    {
        List<string> tempList = new List<string> ();
        for (int i = 0; i< _string.Length; i++) {
            tempList.Add(_string.Substring(i,1));
        }
        return tempList;
    }
	/// <summary>
	/// 获取xml列表。
	/// </summary>
	/// <returns>The xml list.</returns>
	/// <param name="xmlStringList">Xml string list.</param>
	public static List<string> GetXmlList(string xmlStringList)
	{
		// Accepts only text ending in ';'. It is split on commas and the ';' is cut from the last
		// item, so "a,b,c;" gives ["a","b","c"]. Null, a lone ";" or text without the trailing ';'
		// gives an empty list, and "a,,b;" keeps an empty middle item.
		List<string> outList = new List<string>();
		if(xmlStringList != null && xmlStringList.EndsWith(";"))
		{
			if(xmlStringList == ";")
			{
				return outList;
			}
			int index = xmlStringList.IndexOf(",");
			while(index != -1)
			{
				outList.Add(xmlStringList.Substring(0,index));
				xmlStringList = xmlStringList.Substring(index + 1,xmlStringList.Length - (index + 1));
				index = xmlStringList.IndexOf(",");
			}
			// No comma is left at this point, so what remains is the last item plus its ';', and
			// dropping one character turns "c;" into "c".
			outList.Add(xmlStringList.Substring(0,xmlStringList.Length - 1));
		}
		return outList;
	}
    //获取intxml
    public static List<int> GetIntList(string xmlStringList)
    {
        // Uses the same comma-and-semicolon format as GetXmlList, but each item goes through
        // int.Parse. "3,17;" gives [3,17], and any empty or non-numeric item throws
        // FormatException.
        List<int> outList = new List<int>();
        if (xmlStringList != null && xmlStringList.EndsWith(";"))
        {
            if (xmlStringList == ";")
            {
                return outList;
            }
            int index = xmlStringList.IndexOf(",");
            while (index != -1)
            {
                outList.Add((int.Parse(xmlStringList.Substring(0, index))));
                xmlStringList = xmlStringList.Substring(index + 1, xmlStringList.Length - (index + 1));
                index = xmlStringList.IndexOf(",");
            }
            outList.Add((int.Parse(xmlStringList.Substring(0, xmlStringList.Length - 1))));
        }
        return outList;
    }
	/// <summary>
	/// 获取版本列表。
	/// </summary>
	/// <returns>The version list.</returns>
	/// <param name="xmlStringList">Xml string list.</param>
	public static List<string> GetVersionList(string xmlStringList)
	{
		// Splits on dots. Callers in InitializeGame read only element [0], the part before the
		// first dot, so "1.4.2" yields "1" first. Null gives an empty list.
		List<string> outList = new List<string>();
		if(xmlStringList != null)
		{
			if(xmlStringList == ";")
			{
				return outList;
			}
			int index = xmlStringList.IndexOf(".");
			while(index != -1)
			{
				outList.Add(xmlStringList.Substring(0,index));
				xmlStringList = xmlStringList.Substring(index + 1,xmlStringList.Length - (index + 1));
				index = xmlStringList.IndexOf(".");
			}
			outList.Add(xmlStringList.Substring(0,xmlStringList.Length - 1));
		}
		return outList;
	}

    /// <summary>
    /// Changes state only when the panel exists and is in the other state, so repeated calls or
    /// calls before assignment do nothing.
    /// </summary>
    public static void SetLoadingPanelAtive()
    {
        if (LoadingPanel != null && !LoadingPanel.activeSelf)
        {
            LoadingPanel.SetActive(true);
        }
    }

    public static void SetLoadingPanelInAtive()
    {
        if (LoadingPanel != null && LoadingPanel.activeSelf)
        {
            LoadingPanel.SetActive(false);
        }
    }

    public static string ReturnHeadImage(int _job ,int _sex) 
    {
        string image;

        // Two sexes per job: key = (_job - 1) * 2 + _sex + 1, so job 3 with sex 1 gives 2*2 + 1 +
        // 1 = 6. Jobs 1 to 6 with sex 0 or 1 cover keys 1 to 12. Any other input falls to the
        // default, which returns the same id as key 1.
        switch ((_job - 1) * 2 + _sex + 1)
        {
            case 1:
                image = "3010100011";
                break;
            case 2:
                image = "3010100021";
                break;
            case 3:
                image = "3010200011";
                break;
            case 4:
                image = "3010200021";
                break;
            case 5:
                image = "3010300011";
                break;
            case 6:
                image = "3010300021";
                break;
            case 7:
                image = "3010400011";
                break;
            case 8:
                image = "3010400021";
                break;
            case 9:
                image = "3010500011";
                break;
            case 10:
                image = "3010500021";
                break;
            case 11:
                image = "3010600011";
                break;
            case 12:
                image = "3010600021";
                break;
            default:
                image = "3010100011";

                break;
        }
        return image;
    }

    /// <summary>
    /// 字符串加密
    /// </summary>
    /// <param name="_input"></param>
    /// <returns></returns>
    public static string StringEncryption(string _input)
    {
        // Encodes _input with Encoding.Default and hashes it with MD5, returning the 16 bytes as
        // 32 lowercase hex chars. BitConverter joins the byte pairs with '-', and the Replace
        // strips those dashes. InitializeGame builds its asset list file name with this.
        byte[] data = System.Text.Encoding.Default.GetBytes(_input);//将要加密的字符串转换为字节数组
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(data);//获取加密后的字节数组
        return BitConverter.ToString(result).Replace("-", string.Empty).ToLower();
    }
}
