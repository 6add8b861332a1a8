using UnityEngine;

public class ToolsGfitItem : MonoBehaviour
{
    public UISprite icon; //物品图标
    public UILabel nameL; //物品名称
    public UILabel numL; //物品的数量
}
