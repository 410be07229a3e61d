/*
 * Holds a character's name, team state, level and three sprites as plain data.
 */
using UnityEngine;

public class CharaIconCtrlCenter : MonoBehaviour
{
    public string CharaName;//幻灵姓名

    public int CharaState;//幻灵状态,为1时在队伍,为0时不在队伍

    public int CharaDengji;//幻灵等级,当前等级

    //0头像
    public Sprite HeadIconImage;
    public Sprite CharaLiHui;
    public Sprite CharaXiaoLiHui;
}
