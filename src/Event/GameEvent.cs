/*
 * Defines the string keys used to bind and raise events, grouped by prefix into game, load and
 * view keys. Listeners match on the string value, so two names sharing a string would reach the
 * same handlers.
 */
namespace Game.Main.Event
{
    public class GameEvent
    {
        /// <summary>
        /// 开始新游戏
        /// </summary>
        public const string START_GAME = "game.start_game";
        /// <summary>
        /// 解析配置表
        /// </summary>
        public const string PARSE_CONFIG = "game.parse_config";
        /// <summary>
        /// 图片资源加载完成
        /// </summary>
        public const string RESOURCE_LOADED = "game.resource_loaded";

        /// <summary>
        /// SceneController binds this on CameraManager, not globally; its payload is a float.
        /// </summary>
        public const string CAMERA_POS_CHANGED = "game.camera_pos_change";


        /// <summary>
        /// Raised by the loading view; it starts the second half of a scene change.
        /// </summary>
        public const string LOADING_VIEW_APPEAR = "game.loading_view_appear";
        public const string REMOVE_ITEM = "game.remove_item";

        public const string CAN_TOUCH_SCENE = "game.can_touch_scene";
        public const string CAN_TOUCH_UI = "game.can_touch_ui";
        /// <summary>
        /// The three transfer events carry a boxed int cast to SceneType.
        /// </summary>
        public const string CHANGE_SCENE_BY_ELEVATOR = "game.change_scene_by_elevator";
        public const string CHANGE_SCENE_BY_ESTATE_CAR = "game.change_scene_by_estate_car";
        public const string CHANGE_SCENE_BY_CABLE_CAR = "game.change_scene_by_cable_car";

        public const string CHANGE_BRUSH = "game.change_brush";

        public const string CHANGE_SUN_LIGHT = "game.change_sun_light";
        public const string CHANGE_SUN_STATE = "game.change_sun_state";
        /// <summary>
        /// Payload is object[] of uint, bool and float.
        /// </summary>
        public const string OPEN_CLOSE_LAMP = "game.open_close_lamp";

        /// <summary>
        /// 充值结果
        /// </summary>
        public const string PURCHASING_RESULT = "game.purchasing_result";

        /// <summary>
        /// 保存数据失败
        /// </summary>
        public const string SAVE_DATA_FAILED = "game.save_data_failed";
    }

    /// <summary>
    /// These are static fields, not constants, so they can be reassigned at runtime and cannot
    /// serve as case labels.
    /// </summary>
    public class LoadEvent
    {
        public static string LOAD_COMPLETE = "load.load_complete";

        public static string LOAD_ERROR = "load.load_error";
    }

    public class ViewEvent
    {
        public static string VIEW_OPEN = "view.open";
        public static string CLOSE = "view.close";

        public static string MODELA_SELECTED = "view.modela_selected";

        public static string MODELB_SELECTED = "view.modelb_selected";

        public static string MODELC_SELECTED = "view.modelc_selected";

        public static string SETTING_VIEW_OPEN = "view.setting_view_open";
        public static string SETTING_VIEW_CLOSE = "view.setting_view_close";

        public static string LEVEL_INFO_VIEW_CLOSE = "view.level_info_view_close";
    }
}
