/*
 * Checks how a stage is laid out and what happens inside it: bricks in the static grid
 * cGrid.Bricks, the spawn points the alien manager uses, and the extra-ball rule. The tests start
 * a stage, then write directly into the grid and into the ball's position and velocity to set up
 * each case. SpawnLocationCount is shared with the multiplayer tests.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Pong.Tests
{
    public class GridTests
    {
        static int CountBricks()
        {
            // Casting the two-dimensional array to int flattens every cell, so every cell that is
            // not BRICK_NONE is counted.
            return cGrid.Bricks.Cast<int>().Count(b => b != cGrid.BRICK_NONE);
        }

        internal static int SpawnLocationCount()
        {
            // Only the first iNumSpawnLocs entries of SpawnLocs are in use for the current stage.
            return GameHost.Private<int>(typeof(cAlienManager), Program.game.AlienManager, "iNumSpawnLocs");
        }

        [Fact]
        public void Stage_HasBricksAndSpawnPoints_AndAliensAppearThere()
        {
            GameHost.Run(() =>
            {
                // Easy starts on stage 1, whose points hold no extra ball (refused while every
                // life is left).
                GameHost.ToTitle();
                // Difficulty 0 is set before Enter so that the game starts on stage 1.
                Program.game.iDifficulty = 0;
                GameHost.Press(Keys.Enter);
                Assert.True(CountBricks() > 0);
                Assert.True(SpawnLocationCount() > 0);

                // The field is static, so null is passed in place of an instance.
                List<Vector2> BallSpawns = GameHost.Private<List<Vector2>>(typeof(cBall), null, "BallSpawnLocations");
                Assert.True(GameHost.FramesUntil(() => Program.game.Ball[0].State == cBall.BALLSTATE.BS_WAITING, 400));
                Assert.Contains(Program.game.Ball[0].vPosition, BallSpawns);

                // The ball bounces up and down the middle, so no goal ends the stage meanwhile.
                Assert.True(GameHost.FramesUntil(() => Program.game.Ball[0].State == cBall.BALLSTATE.BS_NEW, 100));
                // A purely vertical velocity keeps the ball bouncing between top and bottom, away
                // from both goals.
                Program.game.Ball[0].vVelocity = new Vector2(0.0f, 400.0f);
                Assert.True(GameHost.FramesUntil(() => Program.game.AlienManager.Alien.Any(a => a.bActive), 400));
                cAlien Alien = Program.game.AlienManager.Alien.First(a => a.bActive);
                cAlienManager.sALIENS Kind = cAlienManager.Aliens[Alien.iAlienID];
                // An alien's position is its top-left corner, so the spawn point, which is its
                // centre, is moved back by half the alien's width and height; a match within 2
                // units counts.
                Assert.Contains(Program.game.AlienManager.SpawnLocs.Take(SpawnLocationCount()),
                                s => s.iType == Alien.iAlienID && Vector2.Distance(new Vector2(s.iX - Kind.iWidth / 2, s.iY - Kind.iHeight / 2), Alien.vPosition) < 2.0f);

                // An extra ball refused on an alien's spot keeps its chance; one placed elsewhere
                // takes it.
                Program.game.Team[0].iNumLives = 3;
                // With the extra-ball count at c, the chances are set to c + 1, so exactly one
                // chance is left: the refused call leaves the count at c, and the accepted call
                // raises it to c + 1.
                cLevel.ScratchLevelData.iExtraBallChances = cLevel.iExtraBallCount + 1;
                Program.game.AlienManager.CreateAndPlaceAlien(Alien.vPosition, 4, 0);
                Assert.Equal(cLevel.ScratchLevelData.iExtraBallChances - 1, cLevel.iExtraBallCount);
                // The spot 200 below the alien is clear of it.
                Program.game.AlienManager.CreateAndPlaceAlien(Alien.vPosition + new Vector2(0.0f, 200.0f), 4, 0);
                Assert.Equal(cLevel.ScratchLevelData.iExtraBallChances, cLevel.iExtraBallCount);
            });
        }

        /// <summary>
        /// Drives ball 0 from the left into a brick that the test lays at cell (17, 12).
        /// </summary>
        static void DriveBallIntoBrick(int _iBrick)
        {
            // Cells 13 to 17 of row 12 are emptied so nothing stops the ball before it reaches the
            // test brick.
            for (int x = 13; x <= 17; x++)
                cGrid.Bricks[x, 12] = cGrid.BRICK_NONE;
            cGrid.Bricks[17, 12] = _iBrick;

            cBall Ball = Program.game.Ball[0];
            // The ball starts 30 left of the brick's cell and 4 below the row's top edge, so it
            // moves within row 12.
            Ball.vPosition = new Vector2(cGrid.GRID_X + 17 * cGrid.CELL_SIZE - 30.0f, cGrid.GRID_Y + 12 * cGrid.CELL_SIZE + 4.0f);
            Ball.vVelocity = new Vector2(400.0f, 0.0f);
            // Owner 0 makes any brick points go to team 0, whose score the test then compares.
            Ball.iOwner = 0;
            // Four frames at 400 are enough for the ball to cover the 30-unit gap and hit the
            // brick.
            GameHost.Frames(4);
        }

        [Fact]
        public void Bricks_BreakableBreaksAndScores_SolidTurnsTheBallAndStays()
        {
            GameHost.Run(() =>
            {
                GameHost.StartArcade();
                Program.game.AlienManager.StopAllAliens();

                int iScore = Program.game.Team[0].iCurScore;
                DriveBallIntoBrick(cGrid.BRICK_BREAKABLE);
                Assert.Equal(cGrid.BRICK_NONE, cGrid.Bricks[17, 12]);
                Assert.True(Program.game.Ball[0].vVelocity.X < 0.0f);
                Assert.True(Program.game.Team[0].iCurScore > iScore);

                iScore = Program.game.Team[0].iCurScore;
                // The second drive places the ball again from scratch, so the first bounce leaves
                // no trace in this case.
                DriveBallIntoBrick(cGrid.BRICK_SOLID);
                Assert.Equal(cGrid.BRICK_SOLID, cGrid.Bricks[17, 12]);
                Assert.True(Program.game.Ball[0].vVelocity.X < 0.0f);
                Assert.Equal(iScore, Program.game.Team[0].iCurScore);
            });
        }
    }
}
