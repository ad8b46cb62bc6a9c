// Stands in for content that the original game got from tools that do not run here: XNA's effect
// compiler (light, mask) and the Windows-only XACT tool (the files under Sound/). Writes into the
// folder given as the only argument:
//  - light.xnb and mask.xnb: MGFX effects with one technique, one pass and no shaders, so that
//    SpriteBatch draws through them unchanged;
//  - the XACT settings file, wave bank and both sound banks, holding every category, global
//    variable and cue that the game's code names. Every cue plays one short silent wave.
using System;
using System.IO;
using System.Text;

namespace ContentGen
{
    class Program
    {
        static readonly string[] Categories = { "Global", "Default", "Music", "SFX" };
        const ushort MusicCategory = 2;
        const ushort SfxCategory = 3;

        // Every name passed to AudioEngine.SetGlobalVariable / GetGlobalVariable.
        static readonly string[] GlobalVariables =
        {
            "PlaybackRate", "PollenSparklePitch", "FlowerPopPitch",
            "Fly1BuzzVolume", "Fly2BuzzVolume", "Fly3BuzzVolume",
            "Dragonfly1BuzzVolume", "Dragonfly2BuzzVolume", "Dragonfly3BuzzVolume",
            "MothFlap1Volume", "MothFlap2Volume", "MothFlap3Volume",
        };

        // Cues asked of musicBank: all loop.
        static readonly string[] MusicCues =
        {
            "BumbleMainMenu", "BumbleDay1", "BumbleDusk1", "BumbleNight1",
            "Bumble Boss 1_2", "Music_ScienceGarden", "Music_DesertGarden",
        };

        // Cues asked of sfxBank that the game starts once at load and keeps going by volume only.
        static readonly string[] SfxLoopingCues =
        {
            "WingBuzz", "WingBuzzFly1", "WingBuzzFly2", "WingBuzzFly3",
            "WingBuzzDragonfly1", "WingBuzzDragonfly2", "WingBuzzDragonfly3",
            "Flap_slowloop", "Flap_slowloop2", "Flap_slowloop3",
        };

        // The other cues asked of sfxBank: play once.
        static readonly string[] SfxCues =
        {
            "ButtonSelect", "ButtonSwitch", "CoinDrop1", "DangerVoice2", "FrogTongueOut",
            "Giggle1", "GrasshopperJump", "PennyPollenation", "PollenBallLoss", "PollenBoom",
            "PollenPickUp", "PollenSparkle", "SplashScreen", "Wind1", "flowerPop",
            "ConfidenceMode1_22kHz", "ConfidenceMode2_22kHz", "ConfidenceMode3_22kHz",
            "ConfidenceModeLoss_22kHz", "StreakEnd1_22kHz", "StreakEnd2_22kHz",
            "StreakEnd3_22kHz", "StreakEnd4_22kHz", "StreakEnd5_22kHz", "PigHurt",
        };

        const string WaveBankName = "Wave Bank";
        const int SampleRate = 22050;
        const int SilentSamples = SampleRate / 10;  // 16-bit mono
        const byte ZeroDecibels = 0xb4;             // XACT's volume byte for 0 dB
        const byte LoopForever = 255;

        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ContentGen <output folder>");
                return 1;
            }
            string outDir = args[0];
            string soundDir = Path.Combine(outDir, "Sound");
            Directory.CreateDirectory(soundDir);

            File.WriteAllBytes(Path.Combine(outDir, "light.xnb"), EffectXnb(0x4C696768));
            File.WriteAllBytes(Path.Combine(outDir, "mask.xnb"), EffectXnb(0x4D61736B));

            File.WriteAllBytes(Path.Combine(soundDir, "Bumble XACT project.xgs"), SettingsFile());
            File.WriteAllBytes(Path.Combine(soundDir, "Wave Bank.xwb"), WaveBankFile());
            File.WriteAllBytes(Path.Combine(soundDir, "Music Bank.xsb"),
                SoundBankFile("Music Bank", MusicCategory, MusicCues, new string[0]));
            File.WriteAllBytes(Path.Combine(soundDir, "SFX Bank.xsb"),
                SoundBankFile("SFX Bank", SfxCategory, SfxLoopingCues, SfxCues));
            return 0;
        }

        // An .xnb holding an MGFX effect with one technique of one pass and no shaders or states.
        // The key tells effects apart in MonoGame's effect cache.
        static byte[] EffectXnb(int effectKey)
        {
            var mgfx = new MemoryStream();
            var m = new BinaryWriter(mgfx);
            m.Write(Encoding.ASCII.GetBytes("MGFX"));
            m.Write((byte)10);     // MGFX version
            m.Write((byte)0);      // OpenGL profile
            m.Write(effectKey);
            m.Write(0);            // constant buffers
            m.Write(0);            // shaders
            m.Write(0);            // parameters
            m.Write(1);            // techniques
            m.Write("Technique1");
            m.Write(0);            // annotations
            m.Write(1);            // passes
            m.Write("Pass1");
            m.Write(0);            // annotations
            m.Write(-1);           // vertex shader
            m.Write(-1);           // pixel shader
            m.Write(false);        // blend state
            m.Write(false);        // depth-stencil state
            m.Write(false);        // rasterizer state
            m.Write(Encoding.ASCII.GetBytes("MGFX"));
            m.Flush();
            byte[] effect = mgfx.ToArray();

            var body = new MemoryStream();
            var b = new BinaryWriter(body);
            b.Write7BitEncodedInt(1);  // type readers
            b.Write("Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework");
            b.Write(0);                // reader version
            b.Write7BitEncodedInt(0);  // shared resources
            b.Write7BitEncodedInt(1);  // the asset: first reader
            b.Write(effect.Length);
            b.Write(effect);
            b.Flush();

            var xnb = new MemoryStream();
            var x = new BinaryWriter(xnb);
            x.Write(Encoding.ASCII.GetBytes("XNBd"));
            x.Write((byte)5);          // XNB version
            x.Write((byte)0);          // flags: uncompressed
            x.Write(10 + (int)body.Length);
            x.Write(body.ToArray());
            x.Flush();
            return xnb.ToArray();
        }

        // The .xgs: categories and public global variables; no RPC curves, no DSP.
        static byte[] SettingsFile()
        {
            const int headerSize = 77;
            int catsOffset = headerSize;
            int varsOffset = catsOffset + Categories.Length * 10;
            int catNamesOffset = varsOffset + GlobalVariables.Length * 13;
            int varNamesOffset = catNamesOffset + NamesLength(Categories);

            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("XGSF"));
            w.Write((ushort)46);   // tool version
            w.Write((ushort)42);   // format version
            w.Write((ushort)0);    // crc, not checked
            w.Write(0L);           // last modified
            w.Write((byte)1);      // platform
            w.Write((ushort)Categories.Length);
            w.Write((ushort)GlobalVariables.Length);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write((ushort)0);    // RPC curves
            w.Write((ushort)0);    // DSP presets
            w.Write((ushort)0);    // DSP parameters
            w.Write(catsOffset);
            w.Write(varsOffset);
            w.Write(-1);
            w.Write(-1);           // category name index
            w.Write(-1);
            w.Write(-1);           // variable name index
            w.Write(catNamesOffset);
            w.Write(varNamesOffset);
            w.Write(-1);           // RPC curves
            w.Write(-1);           // DSP presets
            w.Write(-1);           // DSP parameters

            for (int i = 0; i < Categories.Length; i++)
            {
                w.Write((byte)0xff);                    // no instance limit
                w.Write((ushort)0);                     // fade in, ms
                w.Write((ushort)0);                     // fade out, ms
                w.Write((byte)0);                       // instance behaviour
                w.Write((ushort)(i == 0 ? 0xffff : 0)); // parent: Global
                w.Write(ZeroDecibels);
                w.Write((byte)(i == MusicCategory ? 0x03 : 0x02)); // public (Music: background music)
            }
            foreach (string name in GlobalVariables)
            {
                w.Write((byte)0x01);       // public, global, writable
                w.Write(0f);               // initial value
                w.Write(float.MinValue);
                w.Write(float.MaxValue);
            }
            WriteNames(w, Categories);
            WriteNames(w, GlobalVariables);
            w.Flush();
            return ms.ToArray();
        }

        // The .xwb: one in-memory bank holding one silent 16-bit mono PCM wave.
        static byte[] WaveBankFile()
        {
            const int headerSize = 52;
            const int bankDataSize = 96;
            const int entrySize = 24;
            int dataLength = SilentSamples * 2;
            int bankDataOffset = headerSize;
            int entriesOffset = bankDataOffset + bankDataSize;
            int dataOffset = entriesOffset + entrySize;

            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("WBND"));
            w.Write(46);                   // content version
            w.Write(44);                   // header version
            w.Write(bankDataOffset); w.Write(bankDataSize);
            w.Write(entriesOffset); w.Write(entrySize);
            w.Write(dataOffset); w.Write(0);   // seek tables
            w.Write(0); w.Write(0);            // entry names
            w.Write(dataOffset); w.Write(dataLength);

            w.Write(0);                    // flags: in-memory bank
            w.Write(1);                    // entries
            WriteFixed(w, WaveBankName, 64);
            w.Write(entrySize);
            w.Write(64);                   // entry name size
            w.Write(4);                    // alignment
            w.Write(0);                    // compact format
            w.Write(0L);                   // build time

            uint format = 0u               // PCM
                | (1u << 2)                // channels
                | ((uint)SampleRate << 5)
                | (2u << 23)               // block align
                | (1u << 31);              // 16 bits
            w.Write(SilentSamples << 4);   // duration and flags
            w.Write(format);
            w.Write(0);                    // play offset
            w.Write(dataLength);
            w.Write(0);                    // loop start
            w.Write(0);                    // loop length

            w.Write(new byte[dataLength]);
            w.Flush();
            return ms.ToArray();
        }

        // An .xsb of simple cues. Each cue's sound is a complex sound of one clip with one
        // play-wave event on the silent wave; looping cues play it forever.
        static byte[] SoundBankFile(string bankName, ushort category, string[] loopingCues, string[] cues)
        {
            const int headerSize = 74 + 64;
            const int soundSize = 10 + 9 + 17;  // sound, its clip, the clip's event list
            string[] names = new string[loopingCues.Length + cues.Length];
            loopingCues.CopyTo(names, 0);
            cues.CopyTo(names, loopingCues.Length);
            int numSounds = (loopingCues.Length > 0 ? 1 : 0) + (cues.Length > 0 ? 1 : 0);

            int waveBankNamesOffset = headerSize;
            int cueNamesOffset = waveBankNamesOffset + 64;
            int cueNamesLength = NamesLength(names);
            int cuesOffset = cueNamesOffset + cueNamesLength;
            int soundsOffset = cuesOffset + names.Length * 5;
            int loopingSound = soundsOffset;
            int oneShotSound = soundsOffset + (loopingCues.Length > 0 ? soundSize : 0);

            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("SDBK"));
            w.Write((ushort)46);           // tool version
            w.Write((ushort)43);           // format version
            w.Write((ushort)0);            // crc, not checked
            w.Write(0L);                   // last modified
            w.Write((byte)1);              // platform
            w.Write((ushort)names.Length); // simple cues
            w.Write((ushort)0);            // complex cues
            w.Write((ushort)0);
            w.Write((ushort)names.Length); // all cues
            w.Write((byte)1);              // wave banks
            w.Write((ushort)numSounds);
            w.Write((ushort)cueNamesLength);
            w.Write((ushort)0);
            w.Write(cuesOffset);
            w.Write(-1);                   // complex cues
            w.Write(cueNamesOffset);
            w.Write(-1);
            w.Write(-1);                   // variation tables
            w.Write(-1);
            w.Write(waveBankNamesOffset);
            w.Write(-1);                   // cue name hash table
            w.Write(-1);                   // cue name hash values
            w.Write(soundsOffset);
            WriteFixed(w, bankName, 64);

            WriteFixed(w, WaveBankName, 64);
            WriteNames(w, names);
            for (int i = 0; i < names.Length; i++)
            {
                w.Write((byte)0);          // flags
                w.Write(i < loopingCues.Length ? loopingSound : oneShotSound);
            }
            if (loopingCues.Length > 0)
                WriteSound(w, category, LoopForever);
            if (cues.Length > 0)
                WriteSound(w, category, 0);
            w.Flush();
            return ms.ToArray();
        }

        static void WriteSound(BinaryWriter w, ushort category, byte loopCount)
        {
            int clipOffset = (int)w.BaseStream.Position + 10 + 9;
            w.Write((byte)0x01);           // complex sound; no RPC curves, no DSP
            w.Write(category);
            w.Write(ZeroDecibels);
            w.Write((short)0);             // pitch
            w.Write((byte)0);              // priority
            w.Write((ushort)0);
            w.Write((byte)1);              // clips

            w.Write(ZeroDecibels);         // clip volume
            w.Write(clipOffset);
            w.Write(0);                    // filter: off

            w.Write((byte)1);              // events
            w.Write(1);                    // event 1 (play wave) at time 0
            w.Write((ushort)0);            // random offset
            w.Write((byte)0);
            w.Write((byte)0);              // event flags
            w.Write((ushort)0);            // track
            w.Write((byte)0);              // wave bank
            w.Write(loopCount);
            w.Write((ushort)0);            // pan angle
            w.Write((ushort)0);            // pan arc
        }

        static int NamesLength(string[] names)
        {
            int length = 0;
            foreach (string name in names)
                length += Encoding.ASCII.GetByteCount(name) + 1;
            return length;
        }

        static void WriteNames(BinaryWriter w, string[] names)
        {
            foreach (string name in names)
            {
                w.Write(Encoding.ASCII.GetBytes(name));
                w.Write((byte)0);
            }
        }

        static void WriteFixed(BinaryWriter w, string text, int size)
        {
            byte[] bytes = new byte[size];
            Encoding.ASCII.GetBytes(text, 0, text.Length, bytes, 0);
            w.Write(bytes);
        }
    }
}
