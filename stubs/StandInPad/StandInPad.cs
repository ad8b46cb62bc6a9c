// Stand-in for an Xbox 360 controller (this machine has none). An SDL virtual game controller
// (libSDL2 2.26, the SDL that MonoGame DesktopGL runs on) is attached after the game's SDL start
// and its buttons, triggers and left stick are set, as keys go down and up, from keys the game itself does not read:
//   J = A          K = B          L = Y          Space = Start
//   D = LeftShoulder              F = RightShoulder
//   C = LeftTrigger               V = RightTrigger
//   arrow keys = left stick (the game multiplies arrow-key movement by the stick while a pad is connected)
// Namespace: BumbleGame.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BumbleGame
{
    public class StandInPad : GameComponent
    {
        const string SDL = "libSDL2-2.0.so.0";

        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct JoystickGUID { public long a, b; }

        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
        [DllImport(SDL)] static extern JoystickGUID SDL_JoystickGetDeviceGUID(int index);
        [DllImport(SDL)] static extern void SDL_JoystickGetGUIDString(JoystickGUID guid, byte[] text, int size);
        [DllImport(SDL)] static extern int SDL_GameControllerAddMapping(string mapping);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SDL)] static extern void SDL_JoystickUpdate();

        // SDL button numbers: A 0, B 1, Y 3, Start 6, LeftShoulder 9, RightShoulder 10
        static readonly Keys[] buttonKeys = { Keys.J, Keys.K, Keys.None, Keys.L, Keys.None, Keys.None, Keys.Space,
                                              Keys.None, Keys.None, Keys.D, Keys.F };

        IntPtr joystick;

        public StandInPad(Game game) : base(game) { }

        public static void Attach(Game game)
        {
            game.Components.Add(new StandInPad(game));
        }

        public override void Initialize()
        {
            const string name = "StandInPad";
            VirtualJoystickDesc desc = new VirtualJoystickDesc();
            desc.version = 1;
            desc.type = 2;
            desc.naxes = 6;
            desc.nbuttons = 15;
            desc.button_mask = 0x7fff;
            desc.axis_mask = 0x3f;
            desc.name = Marshal.StringToHGlobalAnsi(name);
            int index = SDL_JoystickAttachVirtualEx(ref desc);

            byte[] text = new byte[33];
            SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(index), text, text.Length);
            string guid = System.Text.Encoding.ASCII.GetString(text, 0, 32);
            guid = guid.Substring(0, 4) + "0000" + guid.Substring(8);
            SDL_GameControllerAddMapping(guid + "," + name + ",a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6," +
                "leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13," +
                "dpright:b14,leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:+a4,righttrigger:+a5,");
            joystick = SDL_JoystickOpen(index);
            // follow the keys as they go down and up, before the game reads its input for the frame,
            // so that a key and the pad change in the same frame (a menu moves once, not twice)
            Game.Window.KeyDown += delegate { SetFromKeys(); };
            Game.Window.KeyUp += delegate { SetFromKeys(); };

            base.Initialize();
        }

        void SetFromKeys()
        {
            KeyboardState keys = Keyboard.GetState();
            for (int i = 0; i < buttonKeys.Length; i++)
                if (buttonKeys[i] != Keys.None)
                    SDL_JoystickSetVirtualButton(joystick, i, (byte)(keys.IsKeyDown(buttonKeys[i]) ? 1 : 0));

            // SDL axes: 0 left x, 1 left y (down is positive), 4 and 5 the triggers (mapped as +a4, +a5: 0 is released)
            SDL_JoystickSetVirtualAxis(joystick, 0, Axis(keys, Keys.Left, Keys.Right));
            SDL_JoystickSetVirtualAxis(joystick, 1, Axis(keys, Keys.Up, Keys.Down));
            SDL_JoystickSetVirtualAxis(joystick, 4, (short)(keys.IsKeyDown(Keys.C) ? 32767 : 0));
            SDL_JoystickSetVirtualAxis(joystick, 5, (short)(keys.IsKeyDown(Keys.V) ? 32767 : 0));
            SDL_JoystickUpdate();
        }

        static short Axis(KeyboardState keys, Keys minus, Keys plus)
        {
            int value = (keys.IsKeyDown(plus) ? 32767 : 0) - (keys.IsKeyDown(minus) ? 32767 : 0);
            return (short)value;
        }
    }
}
