/*
 * Test screen that calls Setup on the TJSDKBase singleton, then fills a UI Dropdown with a fixed
 * list of store channel names and sets its caption to the first entry.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using BelviNia.Rate;

/// <summary>
/// Rate 测试
/// </summary>
public class RateTest : MonoBehaviour
{
    public Dropdown dropDownItem;

    // Use this for initialization
    void Start()
    {
        TJSDKBase.Instance.Setup();
        temoNames.Add("unknown");
        temoNames.Add("appstore");
        temoNames.Add("google");
        temoNames.Add("oppo");
        temoNames.Add("vivo");
        temoNames.Add("huawei");
        temoNames.Add("meizu");
        temoNames.Add("jinli");
        temoNames.Add("lenovo");
        temoNames.Add("coolpay");
        temoNames.Add("yyb");
        temoNames.Add("qihoo");
        temoNames.Add("xiaomi");
        temoNames.Add("m4399");
        temoNames.Add("jiuyou");
        temoNames.Add("baidu");
        temoNames.Add("nubia");
        temoNames.Add("samsung");
        temoNames.Add("taptap");
        temoNames.Add("haoyou");
        temoNames.Add("xiaoqi");
        temoNames.Add("youyi");
        temoNames.Add("sougou");
        temoNames.Add("anzhi");
        temoNames.Add("ppzs");
        temoNames.Add("mmy");    //mumayi
        temoNames.Add("dangle");
        temoNames.Add("cczs");
        temoNames.Add("guopan");
        temoNames.Add("yyh");
        temoNames.Add("mzw");
        temoNames.Add("tongbu");
        temoNames.Add("yiwan");

        UpdateDropDownItem(temoNames);
    }

    /// <summary>
    /// Filled by Start; field initializers run before Start, so the list exists even though it is
    /// declared below the method that uses it.
    /// </summary>
    List<string> temoNames = new List<string>();
    /// <summary>
    /// Replaces all options with one per name, in list order, then writes showNames[0] straight
    /// into the caption; an empty list throws at that index, and dropDownItem must be assigned in
    /// the Inspector.
    /// </summary>
    void UpdateDropDownItem(List<string> showNames)
    {
        dropDownItem.options.Clear();
        for (int i = 0; i < showNames.Count; i++)
        {
            Dropdown.OptionData item = new Dropdown.OptionData();
            item.text = showNames[i];
            dropDownItem.options.Add(item);
        }
        dropDownItem.captionText.text = showNames[0];
    }

    public void ButtonClick()
    {
      
    }
}
