/// <summary>
/// Rewired action ids; they must match the actions in the Rewired setup and all differ, because
/// ControllerText keys dictionaries by them.
/// </summary>
public static class MGR
{
    public static class INPUTS
    {
        public const int ACTION_GRAB = 0;
        public const int ACTION_HONK = 1;
        public const int ACTION_MOVE_X = 2;
        public const int ACTION_MOVE_Y = 3;
        public const int ACTION_BEND = 4;
        public const int ACTION_ZOOMOUT = 7;
        public const int ACTION_RUN = 8;
        public const int ACTION_FLAP = 9;
        public const int ACTION_PAUSE = 13;
        public const int ACTION_GOALS = 14;
        public const int ACTION_DPAD_UP = 15;
        public const int ACTION_DPAD_RIGHT = 16;
        public const int ACTION_DPAD_LEFT = 17;
        public const int ACTION_DPAD_DOWN = 18;
        public const int ACTION_ZOOMIN = 22;
        public const int UI_STICK_Y = 26;
        public const int UI_STICK_X = 28;
        public const int UI_CONFIRM = 32;
        public const int UI_BACK = 33;
        // 34 is CheatManager's own cheat action.
        public const int Mouse_Move_Button = 35;
        public const int UI_TERTIARY = 37;
        public const int UI_ESCAPE = 40;
        public const int UI_SCROLL = 41;
    }
}
