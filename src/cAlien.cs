/*
 * Each cAlien is one slot in a fixed pool, reached through Program.game.AlienManager.Alien, and
 * its kind's sizes, speeds and animation data come from cAlienManager.Aliens[iAlienID]. Init
 * activates a slot at a position, refusing spots that overlap an active alien, and for the
 * extra-ball kind also enforcing per-level and per-lives limits. Update runs once per frame: it
 * counts down timers, steers with the behaviour picked by iMoveType, pushes away from neighbours,
 * clamps speed and height, then tests every ball for a hit that pops the alien, scores and changes
 * the ball, and finally steps the animation. Draw turns the current frame into a cell of the
 * kind's sprite sheet. Any path that deactivates an alien also lowers the manager's
 * iNumActiveAliens.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Pong
{
    public class cAlien
    {
        /// <summary>
        /// Kind ids stored in iAlienID, which also indexes cAlienManager.Aliens; the hit switch in
        /// Update picks the ball reaction by these.
        /// </summary>
        const int TURKEY = 0;
        const int STAR = 1;
        const int BRIGHTBALL = 2;
        const int EYEBALL = 3;
        const int EXTRABALL = 4;
        const int SPLITTER = 5;

        /// <summary>
        /// Added to velocity per overlapping neighbour, along the unit vector pointing away from
        /// that neighbour.
        /// </summary>
        const float MOVE_AWAY_SPEED = 0.2f;
        /// <summary>
        /// Scale for the random wait, in frames, before the chase or wander behaviour picks a new
        /// target.
        /// </summary>
        const int ALIENSREACTIONTIME = 10; 

        /// <summary>
        /// This alien's own slot in the manager's array, used to skip itself in the separation
        /// loop.
        /// </summary>
        int iIndex;

        public Vector2 vPosition;
        Vector2 vVelocity;
        int iCurTime;
        int iCurFrame;
        /// <summary>
        /// 1 chases ball 0, 2 wanders, 3 only turns to face the nearest ball; 0 and other values
        /// add no steering.
        /// </summary>
        int iMoveType; //what behaviour to follow

        public int iAlienID;

        public bool bActive;
 
        /// <summary>
        /// Init sets 3600 for the extra-ball kind and 0 otherwise.
        /// </summary>
        int iActiveTimer; //if 0 then will stay until it's popped
        /// <summary>
        /// Decremented at the top of every Update, even while inactive; the AI methods pick a new
        /// target once it is zero or below.
        /// </summary>
        int iReactionTime;

        /// <summary>
        /// Target point for chasing and wandering; the look-at behaviour stores the offset from
        /// this alien to the nearest ball here instead.
        /// </summary>
        Vector2 vDestPos;

        //for ping pong animations
        bool bPingLeft; //true when going right to left
        public cAlien(int _index)
        {
            iIndex = _index;
        }
        public void Unload()
        {

        }
        /// <summary>
        /// Returns false when nothing is placed; for the extra-ball kind, iReactionTime, vDestPos
        /// and bPingLeft may already be changed when the overlap test then refuses.
        /// </summary>
        public bool Init(Vector2 _pos, int _which, int _movetype)
        {
            if (_which == EXTRABALL)
            {
                // Refuses once the level's extra-ball chances have all been spent.
                if (cLevel.iExtraBallCount >= cLevel.ScratchLevelData.iExtraBallChances)
                    return false;

                //count the amount of extra balls already spawned.
                int num_balls = 0;
                for (int i = 0; i < cAlienManager.MAX_ALIENS; i++)
                {
                    if (Program.game.AlienManager.Alien[i].bActive)
                    {
                        if (Program.game.AlienManager.Alien[i].iAlienID == EXTRABALL)
                            num_balls++;
                    }
                }

                // Stays true, meaning refuse, unless a human team has fewer extra balls on screen
                // than 5 minus its lives; e.g. with 3 lives the limit is 2, so a third is refused
                // while two are active.
                bool bcontinue = true;

                //only allow 1 free ball per player
                // num_balls - 5 allow 1 extra ball per free life
                for (int i = 0; i < 2; i++)
                {
                    if (Program.game.Team[i].bHumanTeam)
                    {
                        if (num_balls < 5 - Program.game.Team[i].iNumLives)
                        { bcontinue = false; break; }
                    }
                }

                if (bcontinue)
                    return false;

                // Zero makes the first AI call after spawning choose a fresh target.
                iReactionTime = 0;

                vDestPos = Program.game.Ball[0].vPosition;
                bPingLeft = false; //always have to go to 0
            }

            //check nothing else is already in that position
            for(int i = 0; i < cAlienManager.MAX_ALIENS; i++)
            {
                // The gap is compared with twice the other alien's kind radius, not this alien's
                // own radius.
                if (Program.game.AlienManager.Alien[i].bActive)
                {
                    if ((_pos - Program.game.AlienManager.Alien[i].vPosition).Length() < cAlienManager.Aliens[Program.game.AlienManager.Alien[i].iAlienID].iRadius<<1)
                        return false; //cannot place
                }
            }

            // The chance is taken only once the extra ball is sure to be placed.
            if (_which == EXTRABALL)
                cLevel.iExtraBallCount++;

            // The spawn is committed from here; animation restarts at frame 0 and time 0.
            bActive = true;
            vPosition = _pos;
            iCurFrame = 0;
            iCurTime = 0; 
            iAlienID = _which;
            iMoveType = _movetype;

            vVelocity = Vector2.Zero;


            // Only the extra-ball kind times out, after 3600 counted frames.
            if (_which != EXTRABALL)
                iActiveTimer = 0;
            else
                iActiveTimer = 60 * 60; //auto destruct

            //spawn effect
            if (_which == TURKEY) Sound.PlayCue(Sounds.ALIENAPPEAR1);
            else Sound.PlayCue(Sounds.ALIENAPPEAR2);

            return true;
        }
        public void Update()
        {
            // Done before the active check, so an idle slot's counter keeps falling.
            iReactionTime--;

            if (!bActive)
                return;

            //see if there is timeout - dissapears
            if (iActiveTimer > 0)
            {
                // The countdown pauses while every ball is dormant.
                if(!Program.game.AllBallsAreDormant())
                    iActiveTimer--;
                if (iActiveTimer <= 0)
                {
                    bActive = false;
                    Program.game.AlienManager.iNumActiveAliens--;
                    return; //finish here
                }
            }


            //Movement AI
            switch(iMoveType)
            {
                case 1:
                    AI_FollowTheBall(0);
                    break;
                case 2:
                    AI_MoveRandomly();
                    break;
                case 3:
                    AI_LookAtBall();
                    break;
                // With no steering, velocity changes only through separation below.
                case 0:
                default: break;
            };


            //Move Away from other aliens
            for(int i = 0; i < cAlienManager.MAX_ALIENS; i++)
            {
                // Pushes from several close neighbours add up before the speed caps are applied.
                if(Program.game.AlienManager.Alien[i].bActive && i != iIndex)
                {
                    Vector2 difference = this.vPosition - Program.game.AlienManager.Alien[i].vPosition;
                    if (difference.Length() < cAlienManager.Aliens[Program.game.AlienManager.Alien[i].iAlienID].iRadius<<1)
                    {
                        //add to movement
                        difference.Normalize();
                        difference *= MOVE_AWAY_SPEED;
                        vVelocity += difference;
                    }
                }
            }

            //cap velocity to max speeds
            if (vVelocity.X > cAlienManager.Aliens[iAlienID].fMaxXSpeed)
                vVelocity.X = cAlienManager.Aliens[iAlienID].fMaxXSpeed;
            if (vVelocity.X < -cAlienManager.Aliens[iAlienID].fMaxXSpeed)
                vVelocity.X = -cAlienManager.Aliens[iAlienID].fMaxXSpeed;

            if (vVelocity.Y > cAlienManager.Aliens[iAlienID].fMaxYSpeed)
                vVelocity.Y = cAlienManager.Aliens[iAlienID].fMaxYSpeed;
            if (vVelocity.Y < -cAlienManager.Aliens[iAlienID].fMaxYSpeed)
                vVelocity.Y = -cAlienManager.Aliens[iAlienID].fMaxYSpeed;

            //cap position to grid
            if (vPosition.Y < 80f)
            {
                // This check runs before the move, so one step can carry the alien past 80 or 656
                // until the next Update pulls it back and stops its vertical motion.
                vPosition.Y = 80f;
                vVelocity.Y = 0;
            }
            else if (vPosition.Y + cAlienManager.Aliens[iAlienID].iHeight > 656f)
            {
                // E.g. a kind 64 pixels high is held at Y 592 so its bottom edge sits at 656.
                vPosition.Y = 656 - cAlienManager.Aliens[iAlienID].iHeight;
                vVelocity.Y = 0;
            }

            //update position
            vPosition += vVelocity;



            //loop thru balls and see if any would touch alien
            for(int i = 0; i < 20; i++)
            {
                // Balls are treated as circles of radius 12 centred 12 pixels in from their
                // position, and the alien as a circle of its kind's radius around its sprite
                // centre.
                if(Program.game.Ball[i].State != cBall.BALLSTATE.BS_INACTIVE)
                {
                    Vector2 vAlienCentre = vPosition;
                    Vector2 vDiff;
                    Vector2 vBallCentre = Program.game.Ball[i].vPosition;

                    vAlienCentre.X += (cAlienManager.Aliens[iAlienID].iWidth>>1);
                    vAlienCentre.Y += (cAlienManager.Aliens[iAlienID].iHeight>>1);
                    vBallCentre.X += 12f;
                    vBallCentre.Y += 12f;

                    vDiff = vAlienCentre-vBallCentre;

                    // E.g. with radius 20, a ball whose centre is within 32 pixels of the alien's
                    // centre pops it.
                    if (12 + cAlienManager.Aliens[iAlienID].iRadius > (vDiff.Length())) //we have collided
                    {
                        bActive = false;
                        Program.game.AlienManager.iNumActiveAliens--;

                        //create pop particle - copy code from brick
                        vAlienCentre.X -= (cEffectManager.Effects[cEffectManager.EFFECTS_EXPLOSION].iWidth);
                        vAlienCentre.Y -= (cEffectManager.Effects[cEffectManager.EFFECTS_EXPLOSION].iHeight);
                        Program.game.EffectManager.CreateAndPlaceEffect(vAlienCentre, cEffectManager.EFFECTS_EXPLOSION);

                        Sound.PlayCue(Sounds.ALIENPOP);

                        //add points to whoever hit it
                        if (Program.game.Ball[i].iOwner != -1)
                            Program.game.Team[cLevel.ScratchLevelData.TeamInfo[Program.game.Ball[i].iOwner]].iCurScore += 22;


                        //do behaviours for each alien

                        switch (iAlienID)
                        {
                            // STAR and BRIGHTBALL hand the reaction to the ball's own methods;
                            // every other kind reverses the ball's velocity.
                            case TURKEY:
                                Program.game.Ball[i].vVelocity.X *= -1;
                                Program.game.Ball[i].vVelocity.Y *= -1;
                                break;
                            case STAR:
                                Program.game.Ball[i].Ball2AlienReactionRandomDir();
                                break;
                            case BRIGHTBALL:
                                Program.game.Ball[i].Ball2AlienReactionSpeedup();
                                break;
                            case EYEBALL:
                                Program.game.Ball[i].vVelocity.X *= -1;
                                Program.game.Ball[i].vVelocity.Y *= -1;
                                break;
                            case EXTRABALL:
                                Program.game.Ball[i].vVelocity.X *= -1;
                                Program.game.Ball[i].vVelocity.Y *= -1;

                                //0 is the players team, 1 is the cpu team
                                Program.game.Team[cLevel.ScratchLevelData.TeamInfo[0]].iNumLives++;
                                Sound.PlayCue(Sounds.EXTRABALL);
                                break;
                            case SPLITTER:
                                Program.game.Ball[i].vVelocity.X *= -1;
                                Program.game.Ball[i].vVelocity.Y *= -1;

                                //find a free ball
                                if (cBall.iNumActive < cLevel.ScratchLevelData.iMaxBalls)
                                    cLevel.FindFreeBallAndSpawnIt((int)Program.game.Ball[i].vPosition.X, (int)Program.game.Ball[i].vPosition.Y);

                                break;
                        }

                        //break away from this alien
                        i = 20;
                    }
                }
            }
            

            // update animation
            if (iCurTime / cAlienManager.Aliens[iAlienID].iAnimSpeed != ++iCurTime / cAlienManager.Aliens[iAlienID].iAnimSpeed)
            {
                // The frame steps only when iCurTime crosses a multiple of iAnimSpeed; e.g. with
                // speed 4, the moves 3 to 4 and 7 to 8 step and the others do not. Ping kinds run
                // forward to the last frame, then count back to 0, and each end frame is held for
                // two steps.
                if (bPingLeft)
                {

                    if (--iCurFrame < 0)
                    {
                        bPingLeft = false;
                        iCurFrame = 0;
                        return;
                    }
                }
                else
                {
                    //animate
                    if (++iCurFrame >= cAlienManager.Aliens[iAlienID].iNumFrames)
                    {

                        // Kinds without ping wrap straight back to frame 0.
                        iCurFrame = 0;

                        if (cAlienManager.Aliens[iAlienID].bPing)
                        {
                            iCurFrame = cAlienManager.Aliens[iAlienID].iNumFrames - 1;
                            bPingLeft = true;
                        }
                    }
                }
                    
            }
        }
        public void Draw(SpriteBatch _Drawer)
        {
            if (!bActive)
                return;


            //calculate bitmap offset/////
            int iCurFrameX = iCurFrame;
            // Frames are laid out in rows of 2048/width cells; e.g. width 300 gives 6 per row, and
            // frame 8, whose right edge would be at 2700, becomes column 2 of row 1 at x 600.
            int x = (iCurFrameX+1) * cAlienManager.Aliens[iAlienID].iWidth;
            int y = 0;
            int row = 0;

            int max_in_row = 2048 / cAlienManager.Aliens[iAlienID].iWidth;
            while(x > 2048)
            {
                iCurFrameX -= (max_in_row);
                row++;
                x = (iCurFrameX+1) * cAlienManager.Aliens[iAlienID].iWidth;
            }

            x = iCurFrameX * cAlienManager.Aliens[iAlienID].iWidth;
            y = row * cAlienManager.Aliens[iAlienID].iHeight;


            Rectangle r = new Rectangle(x,y,cAlienManager.Aliens[iAlienID].iWidth,cAlienManager.Aliens[iAlienID].iHeight);
            // The tint is the first colour definition with its alpha replaced by fAlpha[2].
            Vector4 colour = Game1.ColDefs[0].ToVector4();
            colour.W = Program.game.fAlpha[2];
            

            Vector2 ScreenPos = new Vector2();
            
            // The position is truncated to whole pixels for drawing.
            ScreenPos.X = (int)this.vPosition.X;
            ScreenPos.Y = (int)this.vPosition.Y;
            
            _Drawer.Draw(cAlienManager.Aliens[iAlienID].pTexture, ScreenPos, r, new Color(colour));
        }


        ////ai movement///
        //// 0 = nothing////
        private void AI_FollowTheBall(int _i)
        {
            // Each frame it adds the kind's speed toward the target on each axis, so the alien
            // swings around the target within the speed caps; while all balls are dormant,
            // velocity only decays by 4% per frame.
            Vector2 TempPos = this.vPosition;

            if (iReactionTime <= 0)
            {
                vDestPos = Program.game.Ball[_i].vPosition;

                // NextDouble is below 1, so the wait is 0 to 9 frames; with 0, the target is
                // sampled again on the next frame.
                iReactionTime = (int)(Program.game.Rand.NextDouble() * ALIENSREACTIONTIME);
            }

            if (!Program.game.AllBallsAreDormant())
            {
                if (TempPos.X < vDestPos.X)
                {
                    vVelocity.X += cAlienManager.Aliens[iAlienID].fXSpeed;
                }
                else
                {
                    vVelocity.X -= cAlienManager.Aliens[iAlienID].fXSpeed;
                }


                if (TempPos.Y < vDestPos.Y)
                {
                    vVelocity.Y += cAlienManager.Aliens[iAlienID].fYSpeed;
                }
                else
                {
                    vVelocity.Y -= cAlienManager.Aliens[iAlienID].fYSpeed;
                }
            }
            else
            {
                vVelocity.X *= 0.96f;
                vVelocity.Y *= 0.96f;
            }
        }
        private void AI_MoveRandomly()
        {
            // Targets are drawn with X from 128 to under 1152 and Y from 80 to under 656, and each
            // is kept for 5 to 14 frames; the steering matches the chase behaviour.
            Vector2 TempPos = this.vPosition;

            if (iReactionTime <= 0)
            {
                vDestPos.X = (float)Program.game.Rand.NextDouble() * 1024;
                vDestPos.X += 128;

                vDestPos.Y = (float)Program.game.Rand.NextDouble() * 576;
                vDestPos.Y += 80;

                iReactionTime = (int)(Program.game.Rand.NextDouble() * ALIENSREACTIONTIME) + 5;
            }

            if (!Program.game.AllBallsAreDormant())
            {
                if (TempPos.X < vDestPos.X)
                {
                    vVelocity.X += cAlienManager.Aliens[iAlienID].fXSpeed;
                }
                else
                {
                    vVelocity.X -= cAlienManager.Aliens[iAlienID].fXSpeed;
                }


                if (TempPos.Y < vDestPos.Y)
                {
                    vVelocity.Y += cAlienManager.Aliens[iAlienID].fYSpeed;
                }
                else
                {
                    vVelocity.Y -= cAlienManager.Aliens[iAlienID].fYSpeed;
                }
            }
            else
            {
                vVelocity.X *= 0.96f;
                vVelocity.Y *= 0.96f;
            }
        }
        private void AI_LookAtBall()
        {
            
      
            // Resetting to 0 means the facing is recomputed on every frame; this behaviour sets
            // only the frame and never moves the alien.
            if (iReactionTime <= 0)
            {
                iReactionTime = 0;

                //find closest ball
                float fShortestLength = 9999;
                // With >=, ties go to the later ball, and if no ball is active, vDestPos keeps its
                // earlier value.
                for (int i = 0; i < 20; i++)
                {
                    if (Program.game.Ball[i].State != cBall.BALLSTATE.BS_INACTIVE)
                    {
                        Vector2 vToBall = Program.game.Ball[i].vPosition - vPosition;
                        if (fShortestLength >= Math.Abs(vToBall.Length()))
                        {
                            fShortestLength = Math.Abs(vToBall.Length());
                            vDestPos = vToBall;
                        }
                    }
                }

                //find angle
                float angle = (float)Math.Atan2(vDestPos.X, vDestPos.Y);

                // Atan2 receives X first, so the angle is measured from +Y, downward on screen,
                // toward +X; negative results are lifted into 0 to 360.
                if (angle < 0)
                    angle += 2 * (float)Math.PI;

                angle = MathHelper.ToDegrees(angle);

                //round to nearest 360 / 16
                if (angle >= 349 || angle <= 12) iCurFrame = 8;
                // Sixteen sectors of about 22.5 degrees: a ball straight below (0) gives frame 8,
                // straight above (180) gives frame 0, and a ball to the right (90) gives frame 4.
                if (angle <= 349 && angle > 327) iCurFrame = 9;
                if (angle <= 327 && angle > 304) iCurFrame = 10;
                if (angle <= 304 && angle > 282) iCurFrame = 11;
                if (angle <= 282 && angle > 259) iCurFrame = 12;
                if (angle <= 259 && angle > 237) iCurFrame = 13;
                if (angle <= 237 && angle > 214) iCurFrame = 14;
                if (angle <= 214 && angle > 192) iCurFrame = 15;
                if (angle <= 192 && angle > 169) iCurFrame = 0;
                if (angle <= 169 && angle > 147) iCurFrame = 1;
                if (angle <= 147 && angle > 124) iCurFrame = 2;
                if (angle <= 124 && angle > 102) iCurFrame = 3;
                if (angle <= 102 && angle > 79) iCurFrame = 4;
                if (angle <= 79 && angle > 57) iCurFrame = 5;
                if (angle <= 57 && angle > 34) iCurFrame = 6;
                if (angle <= 34 && angle > 12) iCurFrame = 7;


                // With the look-at-ball alien's animation speed of 99, the step from 99 to 100
                // crosses no animation step, so the chosen facing stays shown.
                iCurTime = 99; //force update
            }

        }

    }
}
