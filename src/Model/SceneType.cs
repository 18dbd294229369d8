namespace Game.Main.Model
{
    /// <summary>
    /// Transfer events carry one of these as a boxed int.
    /// </summary>
    public enum SceneType
    {
        MAIN_VIEW,
        MAP_VIEW,
        SCENE_1,
        SCENE_2,
        SCENE_3,
        SCENE_4,
        SCENE_5,
        SCENE_6
    }
}
