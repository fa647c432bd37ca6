using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
    /// <summary>
    /// One ball of the pool of 20. It is served from one of the stage's spawn points, bounces off
    /// the top and bottom of the playfield, the bats and the bricks, and scores a goal for the
    /// other team when it leaves the playfield on one side.
    /// </summary>
    public class cBall
    {
        /// <summary>
        /// INACTIVE is a free slot. WAITING (shown at its spawn point before the serve), LIMBO
        /// (just scored) and INACTIVE are dormant; NEW is a ball just served, MOVING one in play.
        /// </summary>
        public enum BALLSTATE
        {
            BS_INACTIVE,
            BS_WAITING,
            BS_NEW,
            BS_MOVING,
            BS_LIMBO
        }

        public const int SIZE = 24; // pixels

        const float SPEED = 400.0f; // pixels per second
        const float MAX_SPEED = 900.0f;
        const float SPEEDUP = 1.25f;
        const float SERVE_ANGLE = 30.0f; // degrees either side of straight
        const float MAX_BAT_ANGLE = 65.0f;

        const float WAITING_TIME = 1.0f; // seconds
        const float NEW_TIME = 0.5f;
        const float LIMBO_TIME = 1.0f;
        const float TRAIL_TIME = 0.05f;

        public static float fSpawnTimer;
        public static int iNumActive;
        /// <summary>
        /// 1 serves toward +X (team 1's goal), -1 toward -X (team 0's goal).
        /// </summary>
        public static int iNextDir;

        static List<Vector2> BallSpawnLocations = new List<Vector2>();

        int iIndex;
        Texture2D BallTexture;
        float fTimer;
        float fTrailTimer;

        public BALLSTATE State;
        public Vector2 vPosition;
        public Vector2 vVelocity;
        public int iOwner;

        public cBall(int _iIndex)
        {
            iIndex = _iIndex;
            BallTexture = Program.game.Content.Load<Texture2D>("Ball");
            State = BALLSTATE.BS_INACTIVE;
            iOwner = -1;
        }

        public void Unload()
        {
            BallTexture = null;
        }

        /// <summary>
        /// Takes a grid cell; the ball waits centred in it.
        /// </summary>
        public static void AddBallSpawnLocation(int _x, int _y)
        {
            BallSpawnLocations.Add(new Vector2(cGrid.GRID_X + _x * cGrid.CELL_SIZE + (cGrid.CELL_SIZE - SIZE) / 2,
                                               cGrid.GRID_Y + _y * cGrid.CELL_SIZE + (cGrid.CELL_SIZE - SIZE) / 2));
        }

        /// <summary>
        /// Forgets the last stage before the next is set up: its spawn points and its balls.
        /// </summary>
        public void ClearBallSpawnLocations()
        {
            BallSpawnLocations.Clear();
            for (int i = 0; i < 20; i++)
                Program.game.Ball[i].State = BALLSTATE.BS_INACTIVE;
        }

        /// <summary>
        /// Puts this ball into play at one of the stage's spawn points, served toward iNextDir.
        /// </summary>
        public void Init()
        {
            if (BallSpawnLocations.Count > 0)
                vPosition = BallSpawnLocations[(int)(Program.game.Rand.NextDouble() * BallSpawnLocations.Count)];
            else
                vPosition = new Vector2((Game1.PLAYFIELD_WIDTH - SIZE) / 2, Game1.PLAYFIELD_OFFSET_Y + (Game1.PLAYFIELD_HEIGHT - SIZE) / 2);

            float fAngle = MathHelper.ToRadians(((float)Program.game.Rand.NextDouble() * 2.0f - 1.0f) * SERVE_ANGLE);
            vVelocity.X = (float)Math.Cos(fAngle) * SPEED * iNextDir;
            vVelocity.Y = (float)Math.Sin(fAngle) * SPEED;

            iOwner = -1;
            fTimer = WAITING_TIME;
            fTrailTimer = 0.0f;
            State = BALLSTATE.BS_WAITING;

            Sound.PlayCue(Sounds.BALLSPAWN);
        }

        public void Update(float _fTimeDelta)
        {
            switch (State)
            {
                case BALLSTATE.BS_WAITING:
                    fTimer -= _fTimeDelta;
                    if (fTimer <= 0.0f)
                    {
                        fTimer = NEW_TIME;
                        State = BALLSTATE.BS_NEW;
                    }
                    break;
                case BALLSTATE.BS_NEW:
                    fTimer -= _fTimeDelta;
                    if (fTimer <= 0.0f)
                        State = BALLSTATE.BS_MOVING;
                    Move(_fTimeDelta);
                    break;
                case BALLSTATE.BS_MOVING:
                    Move(_fTimeDelta);
                    break;
                case BALLSTATE.BS_LIMBO:
                    fTimer -= _fTimeDelta;
                    if (fTimer <= 0.0f)
                    {
                        State = BALLSTATE.BS_INACTIVE;
                        iNumActive--;
                    }
                    break;
            }
        }

        void Move(float _fTimeDelta)
        {
            Vector2 vOldPosition = vPosition;
            vPosition += vVelocity * _fTimeDelta;

            // Top and bottom of the playfield.
            if (vPosition.Y < Game1.PLAYFIELD_OFFSET_Y)
            {
                vPosition.Y = Game1.PLAYFIELD_OFFSET_Y;
                vVelocity.Y = Math.Abs(vVelocity.Y);
                Sound.PlayCue(Sounds.BALLHITEDGES);
            }
            else if (vPosition.Y + SIZE > Game1.PLAYFIELD_OFFSET_Y + Game1.PLAYFIELD_HEIGHT)
            {
                vPosition.Y = Game1.PLAYFIELD_OFFSET_Y + Game1.PLAYFIELD_HEIGHT - SIZE;
                vVelocity.Y = -Math.Abs(vVelocity.Y);
                Sound.PlayCue(Sounds.BALLHITEDGES);
            }

            cGrid.CollideWithBall(this, vOldPosition);

            fTrailTimer -= _fTimeDelta;
            if (fTrailTimer <= 0.0f)
            {
                fTrailTimer = TRAIL_TIME;
                Program.game.EffectManager.CreateAndPlaceEffect(vPosition, cEffectManager.EFFECTS_BALLTRAIL);
            }

            // Team 0 defends the left side, team 1 the right.
            if (vPosition.X < 0.0f)
                Goal(1);
            else if (vPosition.X + SIZE > Game1.PLAYFIELD_WIDTH)
                Goal(0);
        }

        /// <summary>
        /// The ball has left the playfield: a point for _iScoringTeam.
        /// </summary>
        void Goal(int _iScoringTeam)
        {
            int iConcedingTeam = 1 - _iScoringTeam;

            Vector2 vExplosion = vPosition;
            vExplosion.X = MathHelper.Clamp(vExplosion.X, 0.0f, Game1.PLAYFIELD_WIDTH - cEffectManager.Effects[(int)cEffectManager.EFFECT.ET_BALL_ELIMINATED].iDrawWidth);
            Program.game.EffectManager.CreateAndPlaceEffect(vExplosion, (int)cEffectManager.EFFECT.ET_BALL_ELIMINATED);
            vExplosion.X = MathHelper.Clamp(vPosition.X - 60.0f, 0.0f, Game1.PLAYFIELD_WIDTH - cEffectManager.Effects[(int)cEffectManager.EFFECT.ET_BALL_ELIMINATED2].iDrawWidth);
            vExplosion.Y -= 88.0f;
            Program.game.EffectManager.CreateAndPlaceEffect(vExplosion, (int)cEffectManager.EFFECT.ET_BALL_ELIMINATED2);
            Sound.PlayCue(Sounds.BALLEXPLODE);

            if (Program.game.Team[iConcedingTeam].bHumanTeam)
                Sound.PlayCue(Sounds.CROWDBOO);

            for (int i = 0; i < Game1.MAX_GAMERS; i++)
            {
                if (cLevel.ScratchLevelData.TeamInfo[i] == iConcedingTeam)
                    Program.game.SetVibration(cPlayer.iControllerIndex[i], 0.5f, 1.0f, 1.0f);
            }

            fTimer = LIMBO_TIME;
            State = BALLSTATE.BS_LIMBO;
            // The next serve goes toward the side that conceded.
            iNextDir = (iConcedingTeam == 0) ? -1 : 1;

            Program.game.Team[_iScoringTeam].DoWinLoseConditions();
        }

        public void Draw(SpriteBatch _Drawer)
        {
            if (State == BALLSTATE.BS_INACTIVE || State == BALLSTATE.BS_LIMBO)
                return;

            // Tinted with the colour of the team that last hit it, faded like the bats.
            Vector4 vColor = Game1.ColDefs[(iOwner == -1) ? 0 : cLevel.ScratchLevelData.TeamInfo[iOwner] + 2].ToVector4();
            vColor.W = Program.game.fAlpha[2];

            _Drawer.Draw(BallTexture, vPosition, new Color(vColor));
        }

        /// <summary>
        /// The contact test once the boxes of bat _iSeat and this ball overlap. Returns the normal
        /// the ball leaves along: out of the bat's face, bent by where it met the bat and by the
        /// bat's shape; zero when the ball is not meeting that face.
        /// </summary>
        public Vector2 Ball2BatCollideAccurate(int _iSeat)
        {
            cPlayer Bat = Program.game.Player[_iSeat];
            // _L bats face +X, _R bats -X.
            float fFace = (Bat.iWhichBat % 2 == 0) ? 1.0f : -1.0f;

            float fBallCentreX = vPosition.X + SIZE / 2;
            float fBatCentreX = Bat.vPosition.X + 12.0f;
            if (vVelocity.X * fFace >= 0.0f || (fBallCentreX - fBatCentreX) * fFace < 0.0f)
                return Vector2.Zero;

            iOwner = _iSeat;

            // -1 at the top end of the bat, 1 at the bottom.
            float fOffset = (vPosition.Y + SIZE / 2 - (Bat.vPosition.Y + 36.0f)) / (36.0f + SIZE / 2);
            fOffset = MathHelper.Clamp(fOffset, -1.0f, 1.0f);

            float fAngle;
            switch ((cLevel.BATTYPES)(Bat.iWhichBat - Bat.iWhichBat % 2))
            {
                case cLevel.BATTYPES.BT_CURVED_L:
                    fAngle = fOffset * 60.0f;
                    break;
                case cLevel.BATTYPES.BT_RHOMBUS_L:
                    fAngle = fOffset * 40.0f + 20.0f;
                    break;
                case cLevel.BATTYPES.BT_TRIANGLE_L:
                    fAngle = Math.Sign(fOffset) * 30.0f + fOffset * 30.0f;
                    break;
                case cLevel.BATTYPES.BT_CAVE_L:
                    fAngle = -fOffset * 30.0f;
                    break;
                default:
                    fAngle = fOffset * 45.0f;
                    break;
            }
            fAngle = MathHelper.ToRadians(MathHelper.Clamp(fAngle, -MAX_BAT_ANGLE, MAX_BAT_ANGLE));

            return new Vector2((float)Math.Cos(fAngle) * fFace, (float)Math.Sin(fAngle));
        }

        public void BallAndBatCollided()
        {
            Sound.PlayCue(Sounds.BALLHITBAT);
            Program.game.EffectManager.CreateAndPlaceEffect(vPosition, cEffectManager.EFFECTS_SPARK);
        }

        /// <summary>
        /// Sends the ball off in a random direction at the same speed, never near straight up or
        /// down.
        /// </summary>
        public void Ball2AlienReactionRandomDir()
        {
            float fSpeed = vVelocity.Length();
            float fAngle = MathHelper.ToRadians(((float)Program.game.Rand.NextDouble() * 2.0f - 1.0f) * MAX_BAT_ANGLE);
            float fDir = (Program.game.Rand.NextDouble() < 0.5) ? -1.0f : 1.0f;

            vVelocity.X = (float)Math.Cos(fAngle) * fSpeed * fDir;
            vVelocity.Y = (float)Math.Sin(fAngle) * fSpeed;
        }

        public void Ball2AlienReactionSpeedup()
        {
            vVelocity *= SPEEDUP;
            if (vVelocity.Length() > MAX_SPEED)
            {
                vVelocity.Normalize();
                vVelocity *= MAX_SPEED;
            }
        }
    }
}
