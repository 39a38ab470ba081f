/*
 * Holds the skin-colour sheet, keyed by int id. Each getter looks up a row's hex string and turns
 * it into an opaque colour with `ParseColor`.
 */
using System.Globalization;
using Config.Sheet;
using UnityEngine;

namespace Config.AnimConfig
{
    public class ShSkinColor : AbsExcelSheet<SkinColorBean, int>
    {
        public ShSkinColor(string fileName) : base(fileName)
        {
        }

        protected override bool Equals(SkinColorBean bean, int key)
        {
            return bean.id == key;
        }

        public Color GetBodyColor(int id)
        {
            return ParseColor(GetBean(id).body_color);
        }

        public Color GetFaceColor(int id)
        {
            return ParseColor(GetBean(id).face_color);
        }

        public Color GetMenuColor(int id)
        {
            return ParseColor(GetBean(id).menu_color);
        }

        // "RRGGBB" 十六进制
        public static Color ParseColor(string hex)
        {
            // A leading '#' is dropped before parsing. "FF8040" gives 0xFF8040: red 255/255 = 1,
            // green 128/255 ≈ 0.502, blue 64/255 ≈ 0.251, with alpha fixed at 1.
            int rgb = int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, 1f);
        }
    }
}
