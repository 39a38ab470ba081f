/*
 * Finds hair color rows by id and turns their color strings into Unity colors through
 * ShSkinColor.ParseColor.
 */
using Config.Sheet;
using UnityEngine;

namespace Config.AnimConfig
{
    public class ShHairColor : AbsExcelSheet<HairColorBean, int>
    {
        public ShHairColor(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(HairColorBean bean, int key)
        {
            return bean.id == key;
        }

        // 模型上的发色
        public Color GetColor(int id)
        {
            // The id must exist in the sheet, because GetBean returns null for a missing one.
            return ShSkinColor.ParseColor(GetBean(id).color);
        }

        // 菜单色块的颜色
        public Color GetMenuColor(int id)
        {
            return ShSkinColor.ParseColor(GetBean(id).menu_color);
        }
    }
}
