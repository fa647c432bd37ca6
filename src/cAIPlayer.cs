/*
 * Drives computer-controlled paddles by turning the positions and velocities of balls and players
 * into a joystick value between -1 and 1. Update picks a strategy from the current level, or the
 * closest-ball strategy in multiplayer, and stores its result in fJoystick.
 * GetPossibleAIPlayerJoystick then hands that value to the caller. Every strategy except the
 * random one ends in TrackBall or DodgeBall. Those two share iReactionTimer and vPredictedPos, so
 * a target predicted by one persists until the shared timer runs out, even when the other method
 * is called next.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Pong;

namespace Pong
{
    /// <summary>
    /// One instance per player slot. Initalize must bind it to a slot before Update is called,
    /// because every strategy reads Program.game.Player[iIndex].
    /// </summary>
    public class cAIPlayer
    {
        /// <summary>
        /// Strategy code per level, read as AIType[iLevel % 25], so only the first 25 entries are
        /// ever reached here. The values match the AI_ constants below. For example, level 15 gives
        /// 3 (inline multi-bat) and level 17 gives 5 (side-by-side).
        /// </summary>
        static int[] AIType = {
                                                        2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 5, 5, 2, 2, 2, 2, 2, 2,
                                                        2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
                                                        };
        /// <summary>
        /// Base reaction per level, also indexed by iLevel % 25 and multiplied by 50 before use.
        /// Level 0 gives 40 * 50 = 2000 countdown steps between target refreshes.
        /// </summary>
        static int[] AIReaction = {40, 39, 38, 37, 36, 35, 34, 33, 32, 31, 30,
                                                          29, 28, 27, 26, 25, 24, 23, 22, 21, 20, 20, 20, 20, 20, 20, 20};
        /// <summary>
        /// Per-level multiplier on the ±48 random offset added to each predicted target. Level 0
        /// gives ±48, and level 10 gives 0.45 * 48 = ±21.6.
        /// </summary>
        static float[] AIError = {1, 0.95f, 0.8f, 0.75f, 0.65f, 0.95f, 0.8f, 0.75f, 0.6f, 0.65f, 0.45f, 
                                                        0.40f, 0.35f, 0.30f, 0.45f, 0.50f, 0.45f, 0.40f, 0.40f, 0.35f, 0.45f, 0.45f, 
                                                        0.30f, 0.30f, 0.30f, 0.25f, 0.25f};

        // AI types
        private const int AI_RANDOM = 0;        // just moves randomly up and down
        private const int AI_FOLLOWBALL0 = 1;       // follows ball 0
        private const int AI_MULTIBALL_CLOSEST = 2;         // 1 bat, and tracks closest ball
        private const int AI_MULTIBAT_INLINE = 3;          // several bats, 1 ball. bats will follow after each other
        private const int AI_MULTIBATBALL_INLINE = 4;          // 3,3,3 to infinity
        private const int AI_MULTIBATBALL_SIDEBY = 5;          // 3,3,3 to infinity

        public const int NUM_AIPLAYERS = 4;

        private int iIndex;
        private float fJoystick;

        // this is the best error setting for ball 0 tracking
        private const float SBSB_ERROR = (0.20f + 0.2f);               // 0 perfect, 1 worst
        /// <summary>
        /// Also used as the loop bound when scanning ball slots, so AI_MultiBallSingleBat and
        /// AI_MultiBallMultiBatSideby check balls 0 to 19.
        /// </summary>
        private const int SBSB_REACTION = 20;            // how many frames before realigning a bat

        /// <summary>
        /// Last predicted target, kept between calls and steered towards until the reaction timer
        /// allows a new prediction. It starts as the zero vector.
        /// </summary>
        private Vector2 vPredictedPos = new Vector2();

        // dodge tracking
        // currently only used by multiplayer 2 teams
        public bool bGoaltowards;
        public bool bOffensivetowards;
        public bool bOffensivedodge;
        public int iDodging;

        /// <summary>
        /// Countdown shared by TrackBall and DodgeBall. It is decremented on each approaching-ball
        /// call or dodge call, and a new prediction is made only when it was already negative.
        /// </summary>
        private int iReactionTimer;

        public cAIPlayer()
        {
        }

        /// <summary>
        /// _GameTime is not read. Each call recomputes fJoystick from the present ball and player
        /// state.
        /// </summary>
        public void Update(float _GameTime)
        {
            // Non-AI slots return before writing fJoystick, so the getter keeps returning whatever
            // was last stored.
            if (cLevel.ScratchLevelData.PlayerInfo[iIndex] != cLevel.PLAYERTYPE.PT_AI)
                return;

            float fDir = 0;

            // Levels wrap every 25, so level 30 uses the same strategy as level 5.
            int Ai = AIType[cLevel.iLevel % 25];

            // Multiplayer ignores the level table and always uses the closest-ball strategy.
            if (Program.game.GameState == Game1.GAMESTATE.GS_MULTIPLAYER)
            {
                Ai = AI_MULTIBALL_CLOSEST;
            }

            // A code with no case here leaves fDir at 0, so the paddle stays still.
            switch (Ai)
            {
                case AI_RANDOM:
                    {
                        fDir = AI_RandomMover();
                    }
                    break;
                case AI_FOLLOWBALL0:
                    {
                        fDir = AI_SingleBallSingleBat();
                    }
                    break;
                case AI_MULTIBALL_CLOSEST:
                    {

                        fDir = AI_MultiBallSingleBat();
                    }
                    break;
                case AI_MULTIBAT_INLINE:
                    {
                        fDir = AI_SingleBallMultiBat();
                    }
                    break;
                case AI_MULTIBATBALL_INLINE:
                    {
                        fDir = AI_MultiBallMultiBat();
                    }
                    break;
                case AI_MULTIBATBALL_SIDEBY:
                    {
                        fDir = AI_MultiBallMultiBatSideby();
                    }
                    break;
            }

            fJoystick = fDir;
        }

        /// <summary>
        /// Resets the timer to 0, which makes the first new prediction happen on the second
        /// approaching-ball call.
        /// </summary>
        public void Initalize(int _iIndex)
        {
            iIndex = _iIndex;
            iReactionTimer = 0;
        }

        // gets the joystick that occurs because of movement from AI code
        public float GetPossibleAIPlayerJoystick()
        {
            // Returns the value stored by the last Update for an AI slot.
            return fJoystick;
        }

        // all the AI functions
        float AI_SingleBallSingleBat()
        {
            // Always tracks ball 0 with this bat, reading error and reaction from the level
            // tables.
            return TrackBall(0, iIndex,
                                AIError[cLevel.iLevel % 25], AIReaction[cLevel.iLevel % 25] * 50, true);
        }

        float AI_MultiBallSingleBat()
        {
            // Read only in multiplayer, for the difficulty setting.
            cMultiplayerOptionsPage MP = (cMultiplayerOptionsPage)Program.game.Menu.Screens[(int)cMenu.SCREENS.S_MULTOPTIONS];
            int BallID = 0;
            // Acts as a large sentinel. If no ball qualifies, BallID stays 0 and ball 0 is tracked
            // anyway.
            float dist = 9999;

            // find ball that is closest to us and track that
            for (int i = 0; i < SBSB_REACTION; i++)
            {
                if (Program.game.Ball[i].State != cBall.BALLSTATE.BS_INACTIVE)
                {
                    if (Program.game.GameState == Game1.GAMESTATE.GS_MULTIPLAYER)
                    {
                        // Team 1 skips balls moving towards negative X and the other team skips
                        // balls moving towards positive X, so each side only considers balls
                        // heading its way.
                        if (cLevel.ScratchLevelData.TeamInfo[iIndex] == 1)
                        {
                            if(Program.game.Ball[i].vVelocity.X < 0)
                                continue;
                        }
                        else
                        {
                            if (Program.game.Ball[i].vVelocity.X > 0)
                                continue;
                        }
                    }

                    // Distance is horizontal only. The >= lets a later ball win a tie.
                    if (dist >= Math.Abs(Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X))
                    {
                        BallID = i;
                        dist = Math.Abs(Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X);
                    }
                }
            }

            if (Program.game.GameState == Game1.GAMESTATE.GS_MULTIPLAYER)
            {
                // ai difficulty
                int reaction = 10 + 15 * (2 - (int)MP.eAIDifficulty);
                float per = 0.2f + SBSB_ERROR * (2 - (int)MP.eAIDifficulty);
                // Team 1 uses the positive-X prediction branch of TrackBall and the other team
                // uses the mirrored branch.
                bool dir = cLevel.ScratchLevelData.TeamInfo[iIndex] == 1;
                return TrackBall(BallID, iIndex,
                                per, reaction * 50, dir);
            }

            return TrackBall(BallID, iIndex,
                                AIError[cLevel.iLevel % 25], AIReaction[cLevel.iLevel % 25] * 50, true);
        }

        float AI_MultiBallMultiBatSideby()
        {
            int BallID = 0;
            float dist = 9999;

            // find ball that is closest to us and track that
            for (int i = 0; i < SBSB_REACTION; i++)
            {
                if (Program.game.Ball[i].State != cBall.BALLSTATE.BS_INACTIVE)
                {
                    // Signed gap, so a ball already past the player in X gives a negative value
                    // and wins the minimum. Only balls with non-negative X velocity are
                    // considered.
                    float f = Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X;
                    if (dist >= f && Program.game.Ball[i].vVelocity.X >= 0)
                    {
                        BallID = i;
                        dist = Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X;
                    }
                }
            }

            // Chooses player 2 or 3 as the tracking bat by comparing the ball's Y plus 12 with
            // 368. The direction returned is computed from that player's position, not this one's.
            int Dest = 2;
            if (Program.game.Ball[BallID].vPosition.Y + 12 < 368)
                Dest = 2;
            else
                Dest = 3;

            int reaction = AIReaction[cLevel.iLevel % 25] * 50;
            float per = AIError[cLevel.iLevel % 25];

            return TrackBall(BallID, Dest, per, reaction, true);
        }

        // something like this?
        //                                            O
        // 0x   0x   0x    0x     <--- ball coming this way 
        //  0   0    0     0

        float AI_SingleBallMultiBat()
        {
            // track bat closest to ball
            // only supports 3 bats.
            int ClosestBatID = Program.game.Team[0].iFirstAITeamMember;
            // Positive when the first AI team bat has a larger X than ball 0.
            float DistX = Program.game.Player[ClosestBatID].vPosition.X - Program.game.Ball[0].vPosition.X;

            // All flags are cleared every call, so they describe only the present frame.
            bGoaltowards = false;
            bOffensivetowards = false;
            bOffensivedodge = false;
            iDodging = 0;
            if (Program.game.Ball[0].vVelocity.X > 0)
                bGoaltowards = true;

            // Chase when ball 0 moves towards positive X with the bat ahead of it. Dodge when it
            // moves towards negative X with the bat at smaller X.
            if (Program.game.Ball[0].vVelocity.X > 0 && DistX > 0)      // bat located behind ball
                bOffensivetowards = true;
            else if (Program.game.Ball[0].vVelocity.X < 0 && DistX < 0)
                bOffensivedodge = true;

            // The dodge reaction is a tenth of normal, for example 40 * 50 * 0.1 = 200 at level 0.
            // Chasing uses 3.2 times the error, so ±153.6 at level 0.
            if (bOffensivedodge)
                return DodgeBall(0, ClosestBatID, AIError[cLevel.iLevel % 25] * 1.0f, (int)(AIReaction[cLevel.iLevel % 25] * 50 * 0.1f));
            else if (bOffensivetowards)
                return TrackBall(0, ClosestBatID, AIError[cLevel.iLevel % 25] * 3.2f, (int)(AIReaction[cLevel.iLevel % 25] * 50 * 1.0f), true);

            // Neither case applies, so this player's own bat tracks ball 0 normally.
            return TrackBall(0, iIndex,
                                AIError[cLevel.iLevel % 25], (int)(AIReaction[cLevel.iLevel % 25] * 50 * 1.0f), true);
        }

        float AI_MultiBallMultiBat()
        {
            //  2 modes
            // run into ball mode:
            // if all balls are away from us, move to 0 and follow ball 0

            // close ball mode:
            // let each bat have be a specific ball that's closest to it
            // use the bat that's closest to the ball

            // step 1 - find ball that is closest to us and track that one.
            // step 2 - use the closest 1 of our bats to track that specific ball
            int BallID = -1;

            // Per-slot scratch arrays for 20 ball slots, rebuilt on every call.
            float[] BallPlayerDist = new float[20];
            float[] BallTrackerDist = new float[20];
            bool[] bBallTowardsGoal = new bool[20];
            bool[] bChaseBall = new bool[20];
            bool[] bDodgeBall = new bool[20];
            bool[] bBallActive = new bool[20];
            float Dist = 9999;
            // Dodge and chase decisions are made from this bat's position, and TrackBall and
            // DodgeBall are steered by it.
            int FirstPlayer = Program.game.Team[0].iFirstAITeamMember;

            // store our dists once since we use it so much
            for (int i = 0; i < 20; i++)
            {
                bBallTowardsGoal[i] = false;
                bChaseBall[i] = false;
                bDodgeBall[i] = false;
                bBallActive[i] = false;

                if (Program.game.Ball[i].State != cBall.BALLSTATE.BS_INACTIVE)
                {
                    bBallActive[i] = true;
                    BallPlayerDist[i] = Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X;
                    BallTrackerDist[i] = Program.game.Player[FirstPlayer].vPosition.X - Program.game.Ball[i].vPosition.X;
                
                    if (Program.game.Ball[i].vVelocity.X > 0)
                        bBallTowardsGoal[i] = true;

                    // Same chase and dodge rule as AI_SingleBallMultiBat, applied per ball using
                    // the first AI team bat.
                    if (Program.game.Ball[i].vVelocity.X > 0 && BallTrackerDist[i] > 0)      // bat located behind ball
                        bChaseBall[i] = true;
                    else if (Program.game.Ball[i].vVelocity.X < 0 && BallTrackerDist[i] < 0)
                        bDodgeBall[i] = true;
                }
            }
            

            // find closest ball to us
            for (int i = 0; i < 20; i++)
            {
                if (bBallActive[i] == false)
                    continue;
                // Only active balls moving towards positive X are candidates.
                if (bBallTowardsGoal[i] == false)
                    continue;

                
                // Signed minimum, so a ball with larger X than this player beats one still in
                // front of it.
                if (Dist >= Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X)
                {
                    Dist = Program.game.Player[iIndex].vPosition.X - Program.game.Ball[i].vPosition.X;
                    BallID = i;
                }
            }

            // With no candidate, ball 0 is used. If ball 0 is inactive its flags are false, and it
            // is tracked normally by this player's bat.
            if (BallID < 0)
                BallID = 0;
            iDodging = BallID;      // fuck it lets just draw this all the time

            if (bDodgeBall[BallID] == true)
            {
                return DodgeBall(BallID, FirstPlayer, AIError[cLevel.iLevel % 25] * 1.0f, (int)(AIReaction[cLevel.iLevel % 25] * 50 * 0.1f));
            }
            else if (bChaseBall[BallID] == true)
            {
                return TrackBall(BallID, FirstPlayer, AIError[cLevel.iLevel % 25] * 3.2f, (int)(AIReaction[cLevel.iLevel % 25] * 50 * 1.0f), true);
            }

            return TrackBall(BallID, iIndex,
                                    AIError[cLevel.iLevel % 25], (int)(AIReaction[cLevel.iLevel % 25] * 50 * 1.0f), true);
        }

        /// <summary>
        /// Returns a joystick value for player _pid following ball _id. The speed magnitude depends
        /// on the horizontal gap, and the target is either the ball's Y or a jittered prediction.
        /// Above the 24-unit dead zone the sign is negative when the target is below.
        /// </summary>
        private float TrackBall(int _id, int _pid, float _error, int _reaction, bool _dir)
        {
            float FinalDirection = 0;
            float DeltaY = 0;
            float fSpeed = 1.0f;
            float Randomness = 0;
            float KeepDown = _error;
            int UpdateTimer = _reaction;

            // built up error
            int iTemp = cLevel.iLevel / 25;
            // From level 25 on, error and reaction shrink by 0.8 / (iLevel / 25). Level 30 gives
            // ×0.8 and level 55 gives ×0.4, so reaction 1750 becomes 700.
            if (iTemp > 0)
            {
                KeepDown *= (0.8f / iTemp);
                UpdateTimer = (int)(UpdateTimer * (0.8f / iTemp));        // harder levels mean faster shot
            }

            // sort out the ball and player position offset
            Vector2 vBallPos = Program.game.Ball[_id].vPosition;
            Vector2 vBallVel = Program.game.Ball[_id].vVelocity;
            Vector2 vPlayPos = Program.game.Player[_pid].vPosition;
            // Both positions are shifted by fixed offsets before any comparison, so DeltaY is
            // measured between these offset points.
            vBallPos.X += 12;
            vBallPos.Y += 12;
            vPlayPos.X += 12;
            vPlayPos.Y += 36;

            // depending on direction we will want to handle AI differently.
            if (Program.game.Ball[_id].State == cBall.BALLSTATE.BS_LIMBO)
            {
                // In limbo the target is a random Y within ±90 of the player, with a random speed
                // in [0, 1), giving idle wandering.
                vBallPos.Y = ((float)Program.game.Rand.NextDouble() * 180 - 90) + vPlayPos.Y;
                DeltaY = vBallPos.Y - vPlayPos.Y;
                fSpeed = (float)Program.game.Rand.NextDouble();
            }
            else if (Program.game.Ball[_id].State == cBall.BALLSTATE.BS_NEW)        // move DEAD-on towards ball
            {
                // A new ball is followed directly at a slow fixed speed of 0.2.
                DeltaY = vBallPos.Y - vPlayPos.Y;
                fSpeed = 0.2f;
            }
            else if (_dir == true)
            {
                // do this for players on 1 side
                // ball moving away
                if (vBallVel.X < 0)
                {
                    // For a receding ball the bat follows its current Y, faster the farther the
                    // ball is. A gap of 512 gives 512 / 1024 = 0.5.
                    DeltaY = vBallPos.Y - vPlayPos.Y;
                    fSpeed = (vPlayPos.X - vBallPos.X) / (1024);
                }
                else
                {
                    // For an approaching ball, a closer ball gives a faster bat. A gap of 256
                    // gives 1 - 0.25 = 0.75.
                    fSpeed = 1 - (((vPlayPos.X - vBallPos.X)) / (1024));

                    // predict y position 
                    if (iReactionTimer-- < 0)
                    {
                        // This runs only when the timer was already negative before the decrement,
                        // so after a reset to UpdateTimer it runs again on the (UpdateTimer + 2)th
                        // call.
                        Vector2 vNrml = vBallVel;
                        vNrml.Normalize();
                        // Steps along the unit velocity by the horizontal gap. This is a rough
                        // projection: its Y moves by the direction's Y component times the gap.
                        vPredictedPos = vBallPos + vNrml * ((vPlayPos.X - vBallPos.X) * 1.0f);
                        // Subtracting 64 * fOff and adding a random amount up to 128 * fOff gives
                        // a uniform offset within ±64 * fOff. At speed 0.75 that is ±16, so nearer
                        // balls are predicted more tightly.
                        float fOff = (1 - fSpeed);
                        vPredictedPos.Y -= 64 * fOff;
                        vPredictedPos.Y += (float)Program.game.Rand.NextDouble() * (128 * fOff);
                        // Adds a further fixed offset of 48 * KeepDown, with its sign chosen at
                        // random.
                        Randomness = 48.0f * KeepDown;
                        if ((float)Program.game.Rand.NextDouble() < 0.5f) Randomness = -Randomness;
                        vPredictedPos.Y += Randomness;


                        // update timer
                        iReactionTimer = UpdateTimer;
                    }

                    DeltaY = vPredictedPos.Y - vPlayPos.Y;
                }
            }
            else
            {
                // ball moving away
                if (vBallVel.X > 0)
                {
                    DeltaY = vBallPos.Y - vPlayPos.Y;
                    fSpeed = (vBallPos.X - vPlayPos.X) / (1024);
                }
                else
                {
                    // Mirror of the branch above, for the team whose incoming balls move towards
                    // negative X.
                    fSpeed = 1 - Math.Abs(((vPlayPos.X - vBallPos.X)) / (1024));

                    // predict y position 
                    if (iReactionTimer-- < 0)
                    {
                        Vector2 vNrml = vBallVel;
                        vNrml.Normalize();
                        vPredictedPos = vBallPos + vNrml * ((vBallPos.X - vPlayPos.X) * 1.0f);
                        float fOff = (1 - fSpeed);
                        vPredictedPos.Y -= 64 * fOff;
                        vPredictedPos.Y += (float)Program.game.Rand.NextDouble() * (128 * fOff);
                        Randomness = 48.0f * KeepDown;
                        if ((float)Program.game.Rand.NextDouble() < 0.5f) Randomness = -Randomness;
                        vPredictedPos.Y += Randomness;

                        // update timer
                        iReactionTimer = UpdateTimer;
                    }

                    DeltaY = vPredictedPos.Y - vPlayPos.Y;
                }
            }

            // Within 24 units of the target the bat stops. This prevents jitter around the target.
            float fRad = 24;
            if (Math.Abs(DeltaY) < fRad)
            {                
                FinalDirection = 0;                
            }
            else if (DeltaY > 0)            {
                // Positive DeltaY, target below, gives a negative joystick, so negative moves the
                // paddle down the screen.
                FinalDirection = -fSpeed;
            }
            else
            {
                FinalDirection = fSpeed;
            }

            return FinalDirection;
        }

        /// <summary>
        /// Moves bat _pid away from ball _id. Its target is 160 units past the ball on the side
        /// away from the bat, plus a ±48 * _error offset. It shares the countdown and target with
        /// TrackBall, and always moves at full speed outside a 9-unit dead zone.
        /// </summary>
        private float DodgeBall(int _id, int _pid, float _error, int _reaction)
        {
            float FinalDirection = 0;
            float DeltaY = 0;
            float fSpeed = 1.0f;
            float fRand = 0;
            float KeepDown = _error;
            
            // sort out the ball and player position offset
            Vector2 vBallPos = Program.game.Ball[_id].vPosition;
            Vector2 vPlayPos = Program.game.Player[_pid].vPosition;
            vBallPos.X += 12;
            vBallPos.Y += 12;
            vPlayPos.X += 12;
            vPlayPos.Y += 36;

            if (iReactionTimer-- < 0)
            {
                vPredictedPos = vBallPos;

                // A ball above the bat puts the target 160 below the ball, otherwise 160 above it.
                if (vPredictedPos.Y < vPlayPos.Y)
                    vPredictedPos.Y += 160;
                else
                    vPredictedPos.Y -= 160;
                
                fRand = 48.0f * KeepDown;
                if ((float)Program.game.Rand.NextDouble() < 0.5f) fRand = -fRand;
                vPredictedPos.Y += fRand;

                iReactionTimer = _reaction;
            }

            // Between refreshes the bat keeps heading for the stored target, even as the ball
            // moves.
            DeltaY = vPredictedPos.Y - vPlayPos.Y;

            float fRad = 9;
            if (Math.Abs(DeltaY) < fRad)
            {
                FinalDirection = 0;
            }
            else if (DeltaY > 0)
            {
                FinalDirection = -fSpeed;
            }
            else
            {
                FinalDirection = fSpeed;
            }

            return FinalDirection;
        }

        /// <summary>
        /// Each call picks a new random direction with a magnitude in [0, 1), positive or negative
        /// with equal odds.
        /// </summary>
        float AI_RandomMover()
        {
            float fJoystick = 0;
            if (Program.game.Rand.Next(0, 100) >= 50)
                fJoystick = (float)Program.game.Rand.NextDouble();
            else
                fJoystick = -(float)Program.game.Rand.NextDouble();

            return fJoystick;
        }
    }
}
