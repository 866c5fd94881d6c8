/*
 * Adds four label Text fields to the partial SettingUIBase class.
 */
using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public partial class SettingUIBase
{
	public Text Txt_lineTitle;
	public Text Txt_TextVolume;
	public Text Txt_TextEffect;
	public Text Txt_Text_Contact;
}
