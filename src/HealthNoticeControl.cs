using UnityEngine;
using UnityEngine.UI;
using TORVILOR;

public class HealthNoticeControl : MonoBehaviour {

    public bool showHealthNotice = false;

    public bool showTorvilorGameCode = false;
    public Text copyright1Lbl;
    public Text copyright2Lbl;
    public Text copyright3Lbl;
    
    [Tooltip("批准文号")]
    public string code1 = "新广出审【2017】8596号";
    [Tooltip("出版物号")]
    public string code2 = "ISBN 978-7-498-01576-1";

    [Tooltip("游戏著作权人")]
    public string code3 = "游戏著作权人:示例互动科技有限公司";
    [Tooltip("出版服务单位")]
    public string code4 = "出版服务单位:样本出版服务有限公司";
    
    [Tooltip("文网文编号")]
    public string code5 = "川网文〔2017〕6582-284号";
    [Tooltip("文化部备案编号")]
    public string code6 = "文网游备字〔2017〕Ｍ-CSG 2365号";

    void Awake()
    {
        if (!showHealthNotice || IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() != "chinese")
        {
            this.gameObject.SetActive (false);
        }
        if (showTorvilorGameCode) 
        {
            // Each label joins two inspector strings with a space. With showTorvilorGameCode off,
            // all three labels are hidden instead.
            copyright1Lbl.text = code1 + " " + code2;
            copyright2Lbl.text = code3 + " " + code4;
            copyright3Lbl.text = code5 + " " + code6;
        } 
        else 
        {
            copyright1Lbl.gameObject.SetActive(false);   
            copyright2Lbl.gameObject.SetActive(false);   
            copyright3Lbl.gameObject.SetActive(false);   
        }
    }
}
