/*
 * Unit tests for the ZennoVex sound helpers and the Form1 demo window, written with xUnit.
 * DemoTests shows the form and checks that the sound toggle button flips both its caption and the
 * static ZennoVex.Silent flag. SoundTests plays stock sounds, named sounds, a file, caller bytes
 * and fresh temp files, and checks each boolean result. Silent is static state shared by every
 * test, so tests that set it put it back to false in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Demo_ZennoVex;
using Xunit;

namespace WelveVo.ZennoVex.Tests {
    public class DemoTests {
        [Fact]
        public void WindowOpensAndToggleSoundCaptionNamesTheNextClick() {
            using (var form = new Form1()) {
                form.Show();
                // The shown form is expected to hold nine visible buttons among its top-level
                // controls.
                Assert.Equal(9, form.Controls.OfType<Button>().Count(b => b.Visible));
                var toggle = (Button)form.Controls["btnToggleSound"];

                toggle.PerformClick();
                // After muting, the caption names what the next click will do: turning sound back
                // on.
                Assert.Equal("Toggle Sound On", toggle.Text);
                Assert.True(ZennoVex.Silent);

                toggle.PerformClick();
                Assert.Equal("Toggle Sound Off", toggle.Text);
                Assert.False(ZennoVex.Silent);
            }
        }
    }

    public class SoundTests {
        /// <summary>
        /// The whinny wav is expected in the test output folder, where it serves as both a byte
        /// source and a copy source.
        /// </summary>
        private static readonly string WhinnyPath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HorseWhinny-003.wav");

        private static string NewWavPath() {
            // A fresh GUID name means the file cannot exist until the test copies it there.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
        }

        [Fact]
        public void StockSoundsPlay() {
            Assert.True(ZennoVex.Blip(false));
            Assert.True(ZennoVex.Click(false));
            Assert.True(ZennoVex.Oops(false));
            Assert.True(ZennoVex.Question(false));
        }

        [Fact]
        public void NamedResourceSoundsPlay() {
            Assert.True(ZennoVex.Play("HorseSnort-005.wav", true, false));
            Assert.True(ZennoVex.Play("pig02b.wav", true, false));
        }

        [Fact]
        public void FromFilePlaysFromTheWorkingFolder() {
            // A relative path resolves against the working folder, so the test points that folder
            // at the output directory first.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Assert.True(ZennoVex.Play(@".\HorseWhinny-003.wav", true, false));
        }

        [Fact]
        public void CallerBytesPlayUnlessEmptyOrSilent() {
            byte[] wav = File.ReadAllBytes(WhinnyPath);
            Assert.True(ZennoVex.Play(wav, false));
            Assert.False(ZennoVex.Play(new byte[0], false));
            ZennoVex.Silent = true;
            try {
                Assert.False(ZennoVex.Play(wav, false));
                // Passing true as the second argument plays the bytes even while Silent is set.
                Assert.True(ZennoVex.Play(wav, true));
            }
            finally {
                ZennoVex.Silent = false;
            }
        }

        [Fact]
        public void MissingNameStaysMissingWhileRetainedUntilAnotherNameIsPlayed() {
            string path = NewWavPath();
            try {
                Assert.False(ZennoVex.Play(path, true, false));
                File.Copy(WhinnyPath, path);
                // With retain on, the earlier failed lookup for this name is still used, so the
                // newly copied file is not read.
                Assert.False(ZennoVex.Play(path, true, false));
                Assert.True(ZennoVex.Play("pig02b.wav", true, false));
                // After another name has been played, this name is looked up again and the copied
                // file is found.
                Assert.True(ZennoVex.Play(path, true, false));
            }
            finally {
                File.Delete(path);
            }
        }

        [Fact]
        public void WithoutRetainTheNextCallReadsTheSourceAgain() {
            string path = NewWavPath();
            try {
                Assert.False(ZennoVex.Play(path, false, false));
                File.Copy(WhinnyPath, path);
                Assert.True(ZennoVex.Play(path, false, false));
                File.Copy(WhinnyPath, path, true);  // fails while the played file is still open
                Assert.True(ZennoVex.Play(path, false, false));
            }
            finally {
                File.Delete(path);
            }
        }

        [Fact]
        public void SilentMutesEveryCallButOopsAnyway() {
            ZennoVex.Silent = true;
            try {
                Assert.False(ZennoVex.Blip(false));
                Assert.False(ZennoVex.Click(false));
                Assert.False(ZennoVex.Oops(false));
                Assert.False(ZennoVex.Question(false));
                Assert.False(ZennoVex.Play("HorseSnort-005.wav", true, false));
                // Passing true lets Oops sound even while Silent is set.
                Assert.True(ZennoVex.Oops(true));
            }
            finally {
                ZennoVex.Silent = false;
            }
        }
    }
}
