using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public partial class LoginRewardUIBase:UIComAnimEye
{
}
