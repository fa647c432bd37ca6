/*
 * Plays the single-player arcade mode through GameHost, which steps the real game frame by frame,
 * and checks the state of ball, teams and menus after each step. Goal lets every test, including
 * those in other classes, score on a chosen side by placing ball 0 near that edge and waiting for
 * it to go out. The tests assume each GameHost.Run starts the game fresh, since they read and
 * change shared static state such as cLevel.iLevel and Program.game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Pong.Tests
{
    public class ArcadeTests
    {
        /// <summary>
        /// Reads slot 0 on every access, so it always returns whichever ball object holds that slot
        /// at the time of the call.
        /// </summary>
        static cBall Ball
        {
            get { return Program.game.Ball[0]; }
        }

        /// <summary>
        /// Gets the cGameMenu field sOption1 through GameHost.Private; during the stage fade this
        /// holds the goal text, such as "Score 1 Goal".
        /// </summary>
        static string FadeText()
        {
            return GameHost.Private<string>(typeof(cGameMenu), Program.game.GameMenu, "sOption1");
        }

        /// <summary>
        /// Sends ball 0 out of the playfield on one side and waits for the goal.
        /// </summary>
        internal static void Goal(bool _bLeft)
        {
            // Waits up to 900 frames for ball 0 to be new or moving, so the position and velocity
            // below are set on a ball in play rather than on one still waiting to be served.
            Assert.True(GameHost.FramesUntil(() => Ball.State == cBall.BALLSTATE.BS_NEW || Ball.State == cBall.BALLSTATE.BS_MOVING, 900));
            // x 20 moving at -400 heads for the left edge, and x 1236 moving at +400 heads for the
            // right; y 300 and zero vertical speed keep the path level.
            Ball.vPosition = new Vector2(_bLeft ? 20.0f : 1236.0f, 300.0f);
            Ball.vVelocity = new Vector2(_bLeft ? -400.0f : 400.0f, 0.0f);
            // Also stops once the game menu leaves play, because a goal that wins the stage or
            // ends the game may end play before the ball's limbo state is seen.
            Assert.True(GameHost.FramesUntil(() => Ball.State == cBall.BALLSTATE.BS_LIMBO || !Program.game.GameMenu.IsPlaying(), 30));
        }

        [Fact]
        public void Arcade_ServesScoresEndsStagesAndEndsInGameOver()
        {
            GameHost.Run(() =>
            {
                GameHost.ToTitle();
                GameHost.Press(Keys.Enter);
                Assert.Equal(Game1.GAMESTATE.GS_SINGLEPLAYER, Program.game.GameState);
                Assert.Equal(cMenuItem.MED_LEVEL, cLevel.iLevel);
                // The text asks for one goal, which is why the single right-side goal further down
                // is enough to end the stage.
                Assert.Equal("Score 1 Goal", FadeText());
                Assert.True(GameHost.FramesUntil(() => Ball.State == cBall.BALLSTATE.BS_WAITING, 400));

                // A goal on the left: a point for team 1, a life off the human team, and the
                // next serve goes to the left.
                Goal(true);
                Assert.Equal(1, Program.game.Team[1].iScored);
                Assert.Equal(cTeam.MAX_LIVES - 1, Program.game.Team[0].iNumLives);
                Assert.True(GameHost.FramesUntil(() => Ball.State == cBall.BALLSTATE.BS_WAITING, 900));
                // A serve to the left shows as a negative x velocity.
                Assert.True(Ball.vVelocity.X < 0.0f);

                // The win score ends the stage; Enter sets up the next.
                Goal(false);
                Assert.True(GameHost.FramesUntil(() => Program.game.GameMenu.State == cGameMenu.GAMESTATE.GS_ENDLEVEL, 300));
                // The level counter has already moved on when the end-of-stage screen appears,
                // before Enter is pressed.
                Assert.Equal(cMenuItem.MED_LEVEL + 1, cLevel.iLevel);
                GameHost.Press(Keys.Enter);
                Assert.Equal(cGameMenu.GAMESTATE.GS_FADEUP, Program.game.GameMenu.State);
                // Entering the next stage clears the team's scored goals.
                Assert.Equal(0, Program.game.Team[0].iScored);

                // The last life lost ends in the game-over screen; Enter returns to the title.
                Program.game.Team[0].iNumLives = 1;
                // With one life left, this left-side goal takes the last one.
                Goal(true);
                Assert.True(GameHost.FramesUntil(() => Program.game.GameMenu.State == cGameMenu.GAMESTATE.GS_GAMEOVER, 300));
                GameHost.Press(Keys.Enter);
                Assert.Equal(Game1.GAMESTATE.GS_MENU, Program.game.GameState);
                Assert.Equal((int)cMenu.SCREENS.S_TITLE, GameHost.CurrentScreen());
            });
        }

        [Fact]
        public void Pause_FreezesTheBallsUntilResumed()
        {
            GameHost.Run(() =>
            {
                GameHost.StartArcade();
                GameHost.Press(Keys.Pause);
                Assert.True(Program.game.GameMenu.IsPaused());
                // The pause screen is the menu shown while paused.
                Assert.Equal((int)cMenu.SCREENS.S_PAUSED, GameHost.CurrentScreen());
                Vector2 vPosition = Ball.vPosition;
                GameHost.Frames(20);
                // Exact equality after 20 frames shows the ball did not move at all while paused.
                Assert.Equal(vPosition, Ball.vPosition);

                GameHost.Press(Keys.Enter);
                Assert.True(Program.game.GameMenu.IsPlaying());
                GameHost.Frames(5);
                Assert.NotEqual(vPosition, Ball.vPosition);

                // Pause opens the pause menu again; its second item, reached with Down, leaves the
                // match for the menu.
                GameHost.Press(Keys.Pause, Keys.Down, Keys.Enter);
                Assert.Equal(Game1.GAMESTATE.GS_MENU, Program.game.GameState);
            });
        }

        [Fact]
        public void Ball_BouncesOffTopAndBottom()
        {
            GameHost.Run(() =>
            {
                GameHost.StartArcade();
                // Aliens are stopped so that none deflects the ball during the bounce checks.
                Program.game.AlienManager.StopAllAliens();

                // The ball starts at y 84 moving up at 400 and gets 3 frames to reach the top wall
                // and turn back.
                Ball.vPosition = new Vector2(628.0f, 84.0f);
                Ball.vVelocity = new Vector2(100.0f, -400.0f);
                GameHost.Frames(3);
                Assert.True(Ball.vVelocity.Y > 0.0f);
                Assert.True(Ball.vPosition.Y >= Game1.PLAYFIELD_OFFSET_Y);

                Ball.vPosition = new Vector2(628.0f, 628.0f);
                Ball.vVelocity = new Vector2(100.0f, 400.0f);
                GameHost.Frames(3);
                Assert.True(Ball.vVelocity.Y < 0.0f);
                // The test counts the ball as 24 high, so its bottom edge must stay within the
                // playfield after the bounce.
                Assert.True(Ball.vPosition.Y + 24.0f <= Game1.PLAYFIELD_OFFSET_Y + Game1.PLAYFIELD_HEIGHT);
            });
        }

        [Fact]
        public void Bat_StillOrMoving_ReturnsTheBallAndOwnsIt()
        {
            GameHost.Run(() =>
            {
                GameHost.StartArcade();
                Program.game.AlienManager.StopAllAliens();
                cPlayer Bat = Program.game.Player[0];

                // The same checks run first against a bat standing still and then against one
                // moving up.
                foreach (bool bMoving in new[] { false, true })
                {
                    Ball.vPosition = new Vector2(Bat.vPosition.X + 32.0f, Bat.vPosition.Y + 24.0f);
                    Ball.vVelocity = new Vector2(-400.0f, 0.0f);
                    // Ownership is cleared to -1 so that the check for owner 0 shows the bat took
                    // the ball.
                    Ball.iOwner = -1;
                    if (bMoving)
                        GameHost.Hold(Keys.Up, 6);
                    else
                        GameHost.Frames(6);

                    Assert.False(float.IsNaN(Ball.vVelocity.X) || float.IsNaN(Ball.vPosition.X));
                    Assert.True(Ball.vVelocity.X > 0.0f);
                    // Speed stays 400 to one decimal: the bounce changes only the ball's
                    // direction, and it yields no NaN even when the bat is moving.
                    Assert.Equal(400.0f, Ball.vVelocity.Length(), 1);
                    Assert.Equal(0, Ball.iOwner);
                }
            });
        }
    }
}
