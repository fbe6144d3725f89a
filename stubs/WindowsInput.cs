// Stands in for the WindowsInput (InputSimulator) library, which sends keys through user32 and
// cannot work here. MainForm.FillAndResize.cs (SendKeyDown) re-sends a typed key, as a Windows virtual-key
// code, to the combo it has just focused; here the key goes by SendKeys, which under Mono types
// it into the focused control of the active window. Like a real key-down, it is queued and handled
// after the current handler has returned.
using System.Threading;
using System.Windows.Forms;

namespace WindowsInput
{
    /// <summary>
    /// Windows virtual-key numbering. Digits, letters, numpad digits and F-keys are ranges, named
    /// here by their ends.
    /// </summary>
    public enum VirtualKeyCode
    {
        BACK = 0x08, TAB = 0x09, RETURN = 0x0D, ESCAPE = 0x1B, SPACE = 0x20,
        PRIOR = 0x21, NEXT = 0x22, END = 0x23, HOME = 0x24, INSERT = 0x2D, DELETE = 0x2E,
        VK_0 = 0x30, VK_9 = 0x39, VK_A = 0x41, VK_Z = 0x5A,
        NUMPAD0 = 0x60, NUMPAD9 = 0x69, MULTIPLY = 0x6A, ADD = 0x6B, SUBTRACT = 0x6D, DECIMAL = 0x6E, DIVIDE = 0x6F,
        F1 = 0x70, F12 = 0x7B,
        OEM_1 = 0xBA, OEM_PLUS = 0xBB, OEM_COMMA = 0xBC, OEM_MINUS = 0xBD, OEM_PERIOD = 0xBE, OEM_2 = 0xBF, OEM_3 = 0xC0,
        OEM_4 = 0xDB, OEM_5 = 0xDC, OEM_6 = 0xDD, OEM_7 = 0xDE
    }

    public static class InputSimulator
    {
        public static void SimulateKeyDown(VirtualKeyCode keyCode)
        {
            string keys = ToSendKeys(keyCode);
            if (keys == "") return;
            // A key typed with Shift held comes out shifted, as a real key-down would.
            if ((Control.ModifierKeys & Keys.Shift) != 0) keys = "+" + keys;
            SynchronizationContext.Current.Post(state => SendKeys.Send(keys), null);
        }

        // SendKeys text of the key; "" for keys that type nothing (modifiers, unknown codes).
        static string ToSendKeys(VirtualKeyCode keyCode)
        {
            if ((keyCode >= VirtualKeyCode.VK_0 && keyCode <= VirtualKeyCode.VK_9) || (keyCode >= VirtualKeyCode.VK_A && keyCode <= VirtualKeyCode.VK_Z))
                return ((char)keyCode).ToString().ToLowerInvariant();
            if (keyCode >= VirtualKeyCode.NUMPAD0 && keyCode <= VirtualKeyCode.NUMPAD9)
                return ((char)('0' + (keyCode - VirtualKeyCode.NUMPAD0))).ToString();
            if (keyCode >= VirtualKeyCode.F1 && keyCode <= VirtualKeyCode.F12)
                return "{F" + (keyCode - VirtualKeyCode.F1 + 1) + "}";
            switch (keyCode)
            {
                case VirtualKeyCode.BACK: return "{BACKSPACE}";
                case VirtualKeyCode.TAB: return "{TAB}";
                case VirtualKeyCode.RETURN: return "{ENTER}";
                case VirtualKeyCode.ESCAPE: return "{ESC}";
                case VirtualKeyCode.SPACE: return " ";
                case VirtualKeyCode.PRIOR: return "{PGUP}";
                case VirtualKeyCode.NEXT: return "{PGDN}";
                case VirtualKeyCode.END: return "{END}";
                case VirtualKeyCode.HOME: return "{HOME}";
                case VirtualKeyCode.INSERT: return "{INSERT}";
                case VirtualKeyCode.DELETE: return "{DELETE}";
                case VirtualKeyCode.MULTIPLY: return "{MULTIPLY}";
                case VirtualKeyCode.ADD: return "{ADD}";
                case VirtualKeyCode.SUBTRACT: return "{SUBTRACT}";
                case VirtualKeyCode.DECIMAL: return ".";
                case VirtualKeyCode.DIVIDE: return "{DIVIDE}";
                // The OEM keys as on a US keyboard.
                case VirtualKeyCode.OEM_1: return ";";
                case VirtualKeyCode.OEM_PLUS: return "=";
                case VirtualKeyCode.OEM_COMMA: return ",";
                case VirtualKeyCode.OEM_MINUS: return "-";
                case VirtualKeyCode.OEM_PERIOD: return ".";
                case VirtualKeyCode.OEM_2: return "/";
                case VirtualKeyCode.OEM_3: return "`";
                case VirtualKeyCode.OEM_4: return "[";
                case VirtualKeyCode.OEM_5: return "\\";
                case VirtualKeyCode.OEM_6: return "]";
                case VirtualKeyCode.OEM_7: return "'";
                default: return "";
            }
        }
    }
}
