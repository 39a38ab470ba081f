/*
 * Sets a currency icon's sprite: price type 1 gets one sprite, any other value the other.
 */
namespace UI
{
    public static class UIHelper
    {
        /// <summary>
        /// 价格类型：1银币（bucks），2金币（gems）
        /// </summary>
        public static void SetCurrencyIcon(UISprite icon, int priceType)
        {
            icon.SetSpriteName(priceType == 1 ? "bucks_icon" : "gems_icon");
        }
    }
}
