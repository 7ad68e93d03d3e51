using UnityEngine;

/// <summary>
/// Tag component marking a custom item with a name and a kind.
/// </summary>
public class Item : MonoBehaviour
{
    public string name;
    //自定义物品名称
    public kind Kind;
    //自定义物品种类
    public enum kind
    {
        Weapon,
        //武器
        Cloth,
        //衣服
        Skill,
        //技能
        Unit,
        //生物
        Projectile,
        //投射物
        Other
        //其他
    }
}
