/*
 * Takes the cooperative and skirmish modes through their join and option screens, where keyboard
 * keys stand in for a second pad. The tests check the level data the screens produce, and they end
 * a match using ArcadeTests.Goal. A third test checks the buy prompt and its error timer, and
 * briefly changes the static signed-in gamer list.
 */
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Pong.Tests
{
    public class MultiplayerTests
    {
        [Fact]
        public void Coop_TwoPadsJoinAndPlayOnOneTeamFromTheDifficultysStage()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                // Down then Enter on the title opens the start screen; its first item is the
                // cooperative screen.
                GameHost.Press(Keys.Down, Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_START, GameHost.CurrentScreen());
                GameHost.Press(Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_COOPERATIVE, GameHost.CurrentScreen());

                // Pad 1 joins with Enter, pad 2 joins with E, and pad 1 confirms with Enter.
                GameHost.Press(Keys.Enter, Keys.E, Keys.Enter);
                Assert.Equal(Game1.GAMESTATE.GS_COOPERATIVE, Program.game.GameState);
                // The HUD's stage is iLevel + 1 less the difficulty's start.
                Assert.Equal(cMenuItem.MED_LEVEL, cLevel.iLevel);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(cLevel.PLAYERTYPE.PT_LOCAL, cLevel.ScratchLevelData.PlayerInfo[i]);
                    // Both local players are on team 0.
                    Assert.Equal(0, cLevel.ScratchLevelData.TeamInfo[i]);
                }

                Assert.True(GameHost.FramesUntil(() => Program.game.GameMenu.IsPlaying(), 400));
                float fY = Program.game.Player[1].vPosition.Y;
                // W moves the second player's bat, so holding it for 10 frames moves Player[1] up.
                GameHost.Hold(Keys.W, 10);
                Assert.True(Program.game.Player[1].vPosition.Y < fY);
            });
        }

        [Fact]
        public void Skirmish_OptionsReachTheMatch_AndTheWinScoreEndsIt()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                // The second item of the start screen leads to the multiplayer join screen.
                GameHost.Press(Keys.Down, Keys.Enter, Keys.Down, Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_MULTIPLAYER, GameHost.CurrentScreen());

                // Pad 1 and pad 2 join; pad 2 changes team; pad 1 confirms.
                GameHost.Press(Keys.Enter, Keys.E, Keys.D, Keys.Enter);
                Assert.Equal((int)cMenu.SCREENS.S_MULTOPTIONS, GameHost.CurrentScreen());

                // Win score 2, curved bats, no multiball, no aliens.
                GameHost.Press(Keys.Down, Keys.Right, Keys.Down, Keys.Right, Keys.Down, Keys.Right, Keys.Down, Keys.Right, Keys.Enter);
                Assert.Equal(Game1.GAMESTATE.GS_MULTIPLAYER, Program.game.GameState);

                cLevel.LevelData Data = cLevel.ScratchLevelData;
                Assert.Equal(2, Data.iWinningScore);
                // Pad 2 ends up in the last slot on team 1, and the two empty slots are filled
                // with AI players.
                Assert.Equal(new[] { cLevel.PLAYERTYPE.PT_LOCAL, cLevel.PLAYERTYPE.PT_AI, cLevel.PLAYERTYPE.PT_AI, cLevel.PLAYERTYPE.PT_LOCAL }, Data.PlayerInfo);
                Assert.Equal(new[] { 0, 0, 1, 1 }, Data.TeamInfo);
                Assert.Equal(new[] { cLevel.BATTYPES.BT_CURVED_L, cLevel.BATTYPES.BT_CURVED_L, cLevel.BATTYPES.BT_CURVED_R, cLevel.BATTYPES.BT_CURVED_R }, Data.BatTypeInfo);
                Assert.Equal(1, Data.iNumBalls);
                Assert.Equal(1, Data.iMaxBalls);
                Assert.Equal(0, Data.iMaxAliens);
                // The arena is laid out.
                Assert.Contains(cGrid.Bricks.Cast<int>(), b => b != cGrid.BRICK_NONE);
                Assert.True(GridTests.SpawnLocationCount() > 0);

                Assert.True(GameHost.FramesUntil(() => Program.game.GameMenu.IsPlaying(), 400));
                // Two goals on the right each give team 0 a point, reaching the win score of 2.
                ArcadeTests.Goal(false);
                ArcadeTests.Goal(false);
                Assert.True(GameHost.FramesUntil(() => Program.game.GameMenu.State == cGameMenu.GAMESTATE.GS_ENDMULTI, 300));
                Assert.Equal(2, Program.game.Team[0].iScored);
                foreach (cAlien Alien in Program.game.AlienManager.Alien)
                    Assert.False(Alien.bActive);

                GameHost.Press(Keys.Enter);
                // Enter on the match-end screen starts level 1 and keeps the chosen win score.
                Assert.Equal(1, cLevel.iLevel);
                Assert.Equal(cGameMenu.GAMESTATE.GS_FADEUP, Program.game.GameMenu.State);
                Assert.Equal(2, cLevel.ScratchLevelData.iWinningScore);
            });
        }

        [Fact]
        public void BuyPrompt_InTrialShowsBuyTextAndTheStoresAnswer()
        {
            GameHost.Run(() =>
            {
                GameHost.StartArcade();
                // One goal on the right is enough to end the first arcade stage.
                ArcadeTests.Goal(false);
                Assert.True(GameHost.FramesUntil(() => Program.game.GameMenu.State == cGameMenu.GAMESTATE.GS_ENDLEVEL, 300));
                Assert.True(Guide.IsTrialMode);
                Assert.Equal("Buy", Program.game.GameMenu.sButtonHelp1);

                // Y on that screen asks the store; with nobody signed in it asks for a sign-in.
                Program.game.MarketplaceShow(0);
                // One frame after the request the timer reads 179, and 179 more frames run it down
                // to 0.
                GameHost.Frames(1);
                Assert.Equal(0, GameHost.Private<int>(typeof(Game1), Program.game, "iErrorType"));
                Assert.Equal(179, GameHost.Private<int>(typeof(Game1), Program.game, "iErrorTimer"));
                GameHost.Frames(179);
                Assert.Equal(0, GameHost.Private<int>(typeof(Game1), Program.game, "iErrorTimer"));

                // Pad 1's Y held for 10 frames asks the store once: the message counts down.
                GameHost.HoldButton(3, 10);
                // A value of 169, ten below 179, shows that the timer was set only once while Y
                // was held and then counted down.
                Assert.Equal(169, GameHost.Private<int>(typeof(Game1), Program.game, "iErrorTimer"));

                // Another pad's profile signed in: only that profile may buy.
                Gamer.SignedInGamers.Gamers[1] = new SignedInGamer();
                try
                {
                    Program.game.MarketplaceShow(0);
                    Assert.Equal(1, GameHost.Private<int>(typeof(Game1), Program.game, "iErrorType"));
                }
                finally
                {
                    // The slot is cleared in finally, so later tests see no signed-in gamer even
                    // if the check fails.
                    Gamer.SignedInGamers.Gamers[1] = null;
                }
                Assert.True(Guide.IsTrialMode);
            });
        }
    }
}
