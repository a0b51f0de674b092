using System;
using System.Runtime.InteropServices;
using System.Reflection;   //required for Assembly functionality
using System.IO;

namespace WelveVo.ZennoVex {
    public class ZennoVex {

        // ******************************************************************
        //  https://docs.microsoft.com/en-us/previous-versions/dd743680(v=vs.85)
        //
        //    PlaySound has two forms.
        //
        //    The form onto which pszSound is cast points to a sound 
        //    associated with a resource identifier. In this case, if fdwSound 
        //    includes SND_RESOURCE, parameter hModule must identify the 
        //    instance that contains the resource.
        //
        //    The form that cREFs to pszSound as a cREFerence to a string 
        //    points to a sound associated with an event in the registry or 
        //    identifies a waveform-audio file. 
        //
        //    Using the Registry to play sounds. In this mode, the event type 
        //    should be identified by the key name under the 
        //    HKEY_CURRENT_USER\AppEvents\Schemes\Apps\.Default sub-key.
        //    If it is supplied, the hModule field must be NULL.
        //
        //    Playing sound events in memory. In this mode, pszSound points 
        //    to an image of a waveform-audio file that has been loaded into 
        //    memory. This form is used to play back sound stored in a custom 
        //    resource. If pszSound points to memory, the fdwSound 
        //    parameter must include SND_MEMORY.
        //
        // ******************************************************************
        private const int SND_ASYNC = 0x1;
        //   The sound is played asynchronously and the function returns 
        //        immediately after beginning the sound. To terminate an 
        //        asynchronously played waveform sound, call PlaySound with 
        //        pszSound set to NULL.
        private const int SND_MEMORY = 0x4;
        //     The sound event is in memory.
        // -------------------------------------

        [DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern bool PlaySound(IntPtr ptrToSound, UIntPtr hmod, uint fdwSound);



        [DllImport(@"winmm.dll", EntryPoint = "PlaySound")]
        private static extern int PlaySound(byte[] data, IntPtr hMod, int hwFlags);

        private static bool _Silent = false;

        private static string _BlipName = "blip.wav";
        private static bool _BlipExists = true;
        private static byte[] _Blip = [];

        private static string _ClickName = "clickerx.wav";
        private static bool _ClickExists = true;
        private static byte[] _Click = [];

        private static string _OopsName = "chord.wav";
        private static bool _OopsExists = true;
        private static byte[] _Oops = [];

        private static string _QuestionName = "question.wav";
        private static bool _QuestionExists = true;
        private static byte[] _Question = [];

        private static string _aSoundName = "";
        private static bool _aSoundExists = true;
        private static byte[] _aSound = [];

        /// <summary>
        /// Starts out unallocated, so the first FreeHandle call does nothing.
        /// </summary>
        private static GCHandle gcHandle = GCHandle.Alloc(null);

        /// <summary>
        /// Swaps the error sound for some user names; any failure keeps the default.
        /// </summary>
        static ZennoVex() {
            try {
                if (Environment.UserName.ToLower() == "jsmith")
                    _OopsName = "HorseSnort-005.wav";
                else if (Environment.UserName.ToLower() == "mbrown")
                    _OopsName = "pig02b.wav";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Static state is shared by every instance, so when any instance is finalized it stops the
        /// current sound and drops all cached bytes for every caller.
        /// </summary>
        ~ZennoVex() {
            FreeHandle();
            _Blip = null;
            _Click = null;
            _Oops = null;
            _Question = null;
            _aSound = null;
        }

        /// <summary>
        /// When true, all play methods return false without sound unless OverruleSilent is passed.
        /// </summary>
        public static bool Silent {
            get { return _Silent; }
            set { _Silent = value; }
        }

        public static bool Blip(bool OverruleSilent) {
            return PlayWave(ref _BlipExists, ref _Blip, _BlipName, OverruleSilent);
        }

        public static bool Click(bool OverruleSilent) {
            return PlayWave(ref _ClickExists, ref _Click, _ClickName, OverruleSilent);
        }

        public static bool Oops(bool OverruleSilent) {
            return PlayWave(ref _OopsExists, ref _Oops, _OopsName, OverruleSilent);
        }

        public static bool Question(bool OverruleSilent) {
            return PlayWave(ref _QuestionExists, ref _Question, _QuestionName, OverruleSilent);
        }

        /// <summary>
        /// Caches only one named sound at a time. A different name drops the old bytes and clears
        /// the failure flag; with RetainAfterPlaying false the cache is cleared right after
        /// starting playback, so the next call reads the source again.
        /// </summary>
        public static bool Play(string wavName, bool RetainAfterPlaying, bool OverruleSilent) {
            if (wavName != _aSoundName) {
                _aSoundName = wavName;
                _aSoundExists = true;
                _aSound = [];
            }
            bool result = PlayWave(ref _aSoundExists, ref _aSound, _aSoundName, OverruleSilent);
            // Clearing here does not stop playback, since the pinned handle still refers to the
            // old array.
            if (!RetainAfterPlaying) {
                _aSoundName = "";
                _aSoundExists = true;
                _aSound = [];
            }
            return result;
        }

        /// <summary>
        /// Plays caller-supplied bytes without caching. A null array throws here rather than
        /// returning false.
        /// </summary>
        public static bool Play(byte[] wavBytes, bool OverruleSilent) {
            if (!_Silent || OverruleSilent) {
                if (wavBytes.Length > 0) {
                    return PlayBytes(wavBytes);
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the sound once and caches its bytes through the ref arguments. An empty array
        /// means "not loaded yet"; wavExists false means an earlier load failed, and that sound is
        /// never looked up again until the flag is reset.
        /// </summary>
        private static bool PlayWave(ref bool wavExists, ref byte[] wavBytes, string wavName, bool OverruleSilent) {
            if (!_Silent || OverruleSilent) {
                if (wavExists) {
                    if (wavBytes.Length <= 0) {
                        //read sound from embedded resource or file
                        Stream wavStream = iGetResource.ExtractEmbeddedResource_Stream(wavName);
                        // A resource name is tried first, then the same name as a file path;
                        // either source counts as missing when it returns null or has zero length.
                        if (wavStream is null || wavStream.Length <= 0) {
                            //not embedded resource, so look'y'er-self
                            wavStream?.Dispose();
                            wavStream = iGetResource.GetFileStream(wavName);
                            if (wavStream is null || wavStream.Length <= 0) {
                                wavStream?.Dispose();
                                wavBytes = [];
                                wavExists = false;
                                FreeHandle();
                                return false;
                            }
                        }
                        // The length is cast to int, so a source of 2 GB or more cannot be read
                        // into one array.
                        using (wavStream) {
                            wavBytes = new byte[(int)wavStream.Length];
                            _ = wavStream.Read(wavBytes, 0, (int)wavStream.Length);
                        }
                        if (wavBytes.Length <= 0) {
                            wavBytes = [];
                            wavExists = false;
                            FreeHandle();
                            return false;
                        }
                    }

                    return PlayBytes(wavBytes);
                }
                FreeHandle();
            }
            return false;
        }

        private static bool PlayBytes(byte[] wavBytes) {
            // Only one sound plays at a time: starting a new one stops the previous sound and
            // releases its pinned buffer.
            FreeHandle();
            if (wavBytes is null || wavBytes.Length <= 0)
                return false;

            // The array stays pinned while the asynchronous sound plays, because winmm reads from
            // this address after PlaySound returns; unpinning early would let the GC move the
            // bytes under it.
            gcHandle = GCHandle.Alloc(wavBytes, GCHandleType.Pinned);
            return PlaySound(gcHandle.AddrOfPinnedObject(), UIntPtr.Zero, SND_ASYNC | SND_MEMORY);
        }

        /// <summary>
        /// Stops any playing sound before unpinning, so the buffer is never released while winmm
        /// may still be reading it. Every path that plays or gives up on a sound calls this first.
        /// </summary>
        private static void FreeHandle() {
            if (gcHandle.IsAllocated) {
                PlaySound(null, IntPtr.Zero, 0);
                gcHandle.Free();
            }
        }
    }

    internal class iGetResource {
        /// <returns>a Stream that the caller disposes once it is read</returns>
        internal static Stream ExtractEmbeddedResource_Stream(string ResourceName) {
            string stringToFind = ResourceName.ToLower();
            Stream returnStream = null;
            // Looks in the assembly that called this method, which is ZennoVex's own assembly,
            // because only ZennoVex calls it.
            Assembly assembly = Assembly.GetCallingAssembly();
            foreach (string item in assembly.GetManifestResourceNames()) {
                // Manifest names carry a namespace prefix, so the match is a case-insensitive
                // suffix; the first match wins, and "blip.wav" would also match a resource ending
                // in "xblip.wav".
                if (item.ToLower().EndsWith(stringToFind)) {
                    try {
                        returnStream = assembly.GetManifestResourceStream(item);
                    }
                    catch {
                    }
                    // Stops at the first match even when opening it failed, leaving null so the
                    // caller falls back to a file.
                    break;
                }
            }
            return returnStream;
        }

        /// <returns>a Stream that the caller disposes once it is read</returns>
        internal static Stream GetFileStream(string fileName) {
            if (FileExists(fileName))
                return new FileStream(fileName, FileMode.Open, FileAccess.Read);
            else
                return null;
        }

        private static bool FileExists(string parmFullPathFileName) {
            //validate input
            bool returnVal = false;
            // Blank names count as missing; File.Exists exceptions are treated as not found.
            string tmpParmFullPathFileName = parmFullPathFileName.Trim();
            if (tmpParmFullPathFileName.Length > 0) {
                try {
                    if (System.IO.File.Exists(tmpParmFullPathFileName))
                        returnVal = true;
                }
                catch {
                    returnVal = false;
                }
            }
            return returnVal;
        }
    }
}
