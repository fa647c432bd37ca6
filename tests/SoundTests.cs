/*
 * Checks that every sound cue plays and stops, that volumes map to category levels, and that
 * closing and reopening the sound bank drops the menu music cue.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Pong.Tests
{
    public class SoundTests
    {
        [Fact]
        public void Sound_EveryCuePlaysAndMusicStops()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                // Cues of one name share their sound, so the title music makes way first.
                Sound.Stop(Program.game.GameMenu.MusicCue);
                Program.game.GameMenu.MusicCue = null;
                // Values below MUSIC_GAMEOVER are also started through PlayCue first; every value
                // is then played, checked and stopped.
                foreach (Sounds eSound in Enum.GetValues<Sounds>())
                {
                    if (eSound < Sounds.MUSIC_GAMEOVER)
                        Sound.PlayCue(eSound);
                    Cue Played = Sound.Play(eSound);
                    Assert.True(Played.IsPlaying);
                    Sound.Stop(Played);
                    Assert.True(Played.IsStopped);
                }
                GameHost.ToTitle();
                Assert.True(Program.game.GameMenu.MusicCue.IsPlaying);
            });
        }

        [Fact]
        public void SetVolumes_MapsFiftyToFullVolume()
        {
            GameHost.Run(() =>
            {
                // Each volume is divided by 50: 25 gives 0.5 and 50 gives 1.0.
                Sound.SetVolumes(25, 50);
                Assert.Equal(0.5f, MenuTests.CategoryVolume("sfxCategory"), 3);
                Assert.Equal(1.0f, MenuTests.CategoryVolume("musicCategory"), 3);
                // The stored settings are applied again so later tests keep their volumes.
                Sound.SetVolumes(Sound.SFXVol, Sound.MusicVol);
            });
        }

        /// <summary>
        /// As the end-of-match screens do: the bank is closed and opened again.
        /// </summary>
        [Fact]
        public void ReopenedSoundBank_PlaysAndClearsTheMenuMusic()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                Assert.NotNull(Program.game.GameMenu.MusicCue);

                Sound.ShutSoundBankDown();
                Sound.OpenSoundBankUp();

                // Reopening the bank clears the menu's music cue.
                Assert.Null(Program.game.GameMenu.MusicCue);
                Cue Music = Sound.Play(Sounds.MUSIC_TITLE);
                GameHost.Frames(5);
                Assert.True(Music.IsPlaying);
                Sound.Stop(Music);
            });
        }
    }
}
