using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace atela
{
    /// <summary>
    /// 入力監視マネージャークラス
    /// 入力情報をまとめて取り扱う
    /// 入力：ビット演算をしてフレームを跨ぐ命令を取得し、変数に格納（フレーム毎に最新化される）
    /// </summary>
    class InputManager
    {
        // 常時入力系

        /// <summary> 現在の↑ </summary>
        public static bool upInput { get; private set; }

        /// <summary> 現在の↓ </summary>
        public static bool downInput { get; private set; }

        /// <summary> 現在の← </summary>
        public static bool leftInput { get; private set; }

        /// <summary> 現在の→ </summary>
        public static bool rightInput { get; private set; }

        /// <summary> 現在のShift </summary>
        public static bool shiftInput { get; private set; }

        // 爆発型入力

        /// <summary> 現在の↑(爆発) </summary>
        public static bool nowUpInput { get; private set; }

        /// <summary> 現在の↓(爆発) </summary>
        public static bool nowDownInput { get; private set; }

        /// <summary> 現在の←(爆発) </summary>
        public static bool nowLeftInput { get; private set; }

        /// <summary> 現在の→(爆発) </summary>
        public static bool nowRightInput { get; private set; }

        /// <summary> 現在のShift(爆発) </summary>
        public static bool nowShiftInput { get; private set; }

        // 1つ前のフレームの入力情報

        /// <summary> 昨日の↑ </summary>
        public static bool beforeUpInput { get; private set; }

        /// <summary> 昨日の↓ </summary>
        public static bool beforeDownInput { get; private set; }

        /// <summary> 昨日の← </summary>
        public static bool beforeLeftInput { get; private set; }

        /// <summary> 昨日の→ </summary>
        public static bool beforeRightInput { get; private set; }

        /// <summary> 昨日のShift </summary>
        public static bool beforeShiftInput { get; private set; }

        // 入力無し

        /// <summary> 入力が無いかどうか </summary>
        public static bool noneInput { get; private set; }

        /// <summary> Escが押されてるかどうか </summary>
        public static bool escInput { get; private set; }

        /// <summary> 現在のEsc(爆発) </summary>
        public static bool nowEscInput { get; private set; }

        /// <summary> 昨日のEsc </summary>
        public static bool beforeEscInput { get; private set; }

        /// <summary> 現在のspace </summary>
        public static bool spaceInput { get; private set; }

        /// <summary> 昨日のspace </summary>
        public static bool beforeSpaceInput { get; private set; }

        /// <summary> 現在のspace(爆発) </summary>
        public static bool nowSpaceInput { get; private set; }

        // 爆発型入力(リリース)

        /// <summary> ↑が押されて離されたかどうか(爆発) </summary>
        public static bool upReleased { get; private set; }

        /// <summary> ↓が押されて離されたかどうか(爆発) </summary>
        public static bool downReleased { get; private set; }

        /// <summary> ←が押されて離されたかどうか(爆発) </summary>
        public static bool leftReleased { get; private set; }

        /// <summary> →が押されて離されたかどうか(爆発) </summary>
        public static bool rightReleased { get; private set; }

        /// <summary> escが押されて離されたかどうか(爆発) </summary>
        public static bool escReleased { get; private set; }

        /// <summary> Shiftが押されて離されたかどうか(爆発) </summary>
        public static bool shiftReleased{ get; private set; }



        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        public void Update()
        {
            // The previous-frame values must be copied before the keyboard is read again, or every
            // edge and release flag below would compare a state with itself and stay false.
            beforeUpInput = upInput;
            beforeDownInput = downInput;
            beforeLeftInput = leftInput;
            beforeRightInput = rightInput;
            beforeEscInput = escInput;
            beforeSpaceInput = spaceInput;
            beforeShiftInput = shiftInput;

            // Each key is read from its own Keyboard.GetState() call, so two keys read on the same
            // frame can come from slightly different snapshots.
            upInput = Keyboard.GetState().IsKeyDown(Keys.Up);               // ↑
            downInput = Keyboard.GetState().IsKeyDown(Keys.Down);           // ↓
            leftInput = Keyboard.GetState().IsKeyDown(Keys.Left);           // ←
            rightInput = Keyboard.GetState().IsKeyDown(Keys.Right);         // →
            escInput = Keyboard.GetState().IsKeyDown(Keys.Escape);          // Esc
            spaceInput = Keyboard.GetState().IsKeyDown(Keys.Space);         // Space

            // Shift
            shiftInput = Keyboard.GetState().IsKeyDown(Keys.LeftShift) ||
                         Keyboard.GetState().IsKeyDown(Keys.RightShift);     

            // Only the four arrow keys count here; holding Shift, Esc or Space alone still leaves
            // noneInput true.
            noneInput = !upInput &&
                        !downInput &&
                        !leftInput &&
                        !rightInput;

            // Edge flags are true for exactly one Update after a key goes down; holding the key
            // keeps them false until it is released and pressed again.
            nowUpInput = !beforeUpInput && upInput;
            nowDownInput = !beforeDownInput && downInput;
            nowLeftInput = !beforeLeftInput && leftInput;
            nowRightInput = !beforeRightInput && rightInput;
            nowEscInput = !beforeEscInput && escInput;
            nowSpaceInput = !beforeSpaceInput && spaceInput;
            nowShiftInput = !beforeShiftInput && shiftInput;

            // リリース
            upReleased = beforeUpInput && !upInput;
            // Release flags are true for one Update after a key comes up. Space has no release
            // flag.
            downReleased = beforeDownInput && !downInput;
            leftReleased = beforeLeftInput && !leftInput;
            rightReleased = beforeRightInput && !rightInput;
            escReleased = beforeEscInput && !escInput;
            shiftReleased = beforeShiftInput && !shiftInput;
        }
    }
}
