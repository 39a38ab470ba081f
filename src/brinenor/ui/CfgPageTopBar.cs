/*
 * Six constant child-object paths for the top bar. A path with a slash names a child under a
 * parent group, such as the gold add button under the gold bar.
 */
namespace brinenor.ui
{
    internal class CfgPageTopBar
    {
        public const string btnAchievementPath = "main_achievement";
        public const string btnGoldPath = "main_goldbar/main_gold_add";
        public const string btnSilverPath = "main_silverbar/main_silver_add";
        public const string gpPlayerInfomationPath = "main_flag";
        public const string lbSilverNumPath = "main_silverbar/main_silver_num";
        public const string lbGoldNumPath = "main_goldbar/main_gold_num";
    }
}
