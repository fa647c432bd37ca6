/*
 * Runs the overlay shown around a match: the level-start fade, play, pause, and the end-of-level,
 * game-over and multiplayer result screens. SwitchState sets each state's message, its centred
 * position, its music cue and its button prompts, and only then stores the new State. Update reads
 * four gamepads and the keyboard for fresh presses and ramps the three shared Program.game.fAlpha
 * values up or down. It then picks the next state from cLevel.LevelFinishType, or calls
 * cLevel.SetupLevel and fades up again. Draw renders the message and prompts, or hands drawing to
 * the main menu while paused.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;


namespace Pong
{
    public class cGameMenu
    {
        /// <summary>
        /// GS_INACTIVE makes Update and Draw return at once. SwitchState has no case for it, so
        /// entering it only changes State and leaves the old text in place.
        /// </summary>
        public enum GAMESTATE
        {
            GS_FADEUP = 0,
            GS_PAUSED = 1,
            GS_PLAYING = 2,
            GS_FADEDOWN = 3,
            GS_ENDLEVEL = 4,
            GS_ENDSUPERLEVEL = 5,
            GS_COMPLETEGAME = 6,
            GS_ENDMULTI = 7,
            GS_GAMEOVER = 8,
            GS_INACTIVE = 9
        }
        /// <summary>
        /// With a single member, every FadeState test in Update matches, even before SwitchState
        /// assigns the field.
        /// </summary>
        private enum FADESTATE { FS_ALL }
        /// <summary>
        /// While false, single-player fade-up writes a goal message. If true, sOption1 would keep
        /// whatever the previous state left in it.
        /// </summary>
        const bool Cheat_PlayEmAll = false;//debugging free play
        /// <summary>
        /// FADE_STAGES_NEXT_TIME is the alpha one layer must reach before the next layer starts
        /// moving. FADE_ALL_TIME is how many seconds a fade state lasts before Update leaves it.
        /// </summary>
        const float FADE_STAGES_NEXT_TIME = 0.5f, FADE_ALL_TIME = 3f;

        public GAMESTATE State;
        FADESTATE FadeState;
        /// <summary>
        /// Keyboard state from the previous Update, used to spot keys that have just gone down.
        /// </summary>
        KeyboardState OldInput2;
        /// <summary>
        /// Previous state of each of the four pads, indexed like PlayerIndex, for edge detection
        /// per controller.
        /// </summary>
        GamePadState[] OldInput = new GamePadState[4];
        /// <summary>
        /// Counts down during fade-up and fade-down, and the state ends once it drops below zero.
        /// Other states set it to 0 and never read it.
        /// </summary>
        float fTimer;

        /// <summary>
        /// Message drawn in yellow with Font0, laid out by SwitchState.
        /// </summary>
        string sOption1;
        Vector2 vOption1Pos;
        float fOption1Scale;

        /// <summary>
        /// The music cue currently playing. Fade states and the exits to the menu stop it and set
        /// it to null. Update starts level music only while it is null.
        /// </summary>
        public Cue MusicCue;
        /// <summary>
        /// An empty string hides the matching button prompt in Draw.
        /// </summary>
        public string sButtonHelp1, sButtonHelp2;

        /// <summary>
        /// GS_INACTIVE matches no case in SwitchState, so construction touches no game objects and
        /// only sets State.
        /// </summary>
        public cGameMenu()
        {
            SwitchState(GAMESTATE.GS_INACTIVE);
            MusicCue = null;
        }

        /// <summary>
        /// Each case resets the timer and texts, then centres the message around x = 640: X = 640 −
        /// width/2 × scale. The vertical centre is 288, minus 150 for pause and 368 for fade-up.
        /// State is assigned last, so the switch runs while State still holds the old value.
        /// </summary>
        public void SwitchState(GAMESTATE _eNewState)
        {
            switch(_eNewState)
            {
                case GAMESTATE.GS_PAUSED:
                    fTimer=0f;
                    sOption1="";
                    fOption1Scale=1f;
                    // Pause uses the same centring, shifted 150 up. The text is empty here because
                    // the main menu draws the pause screen.
                    vOption1Pos.X=640f-Program.game.Font0.MeasureString(sOption1).X/2f*fOption1Scale;
                    vOption1Pos.Y=288f-Program.game.Font0.MeasureString(sOption1).Y/2f-(150);
                    sButtonHelp1="";
                    sButtonHelp2="";
                    break;
                case GAMESTATE.GS_PLAYING:
                    fTimer = 0f;
                    sOption1 = "";
                    sButtonHelp1 = "";
                    sButtonHelp2 = "";
                    break;
                case GAMESTATE.GS_FADEUP:
                    // Update ends the fade-up and switches to playing once this timer goes below
                    // zero.
                    fTimer = FADE_ALL_TIME;
					if (Program.game.IsMultiplayerMode())
					{
						// NextDouble is in [0,1), so times 6 cast to int gives 0–5, each equally
						// likely. Cases 0 and 1 share a text, so that message has a 2-in-6 chance.
						switch ((int)(Program.game.Rand.NextDouble() * 6))
                        {
                            case 0: sOption1 = "Get em Green Team"; break;
                            case 1: sOption1 = "Get em Green Team"; break;
                            case 2: sOption1 = "Who will Win ?"; break;
                            case 3: sOption1 = "Who will Lose ?"; break;
                            case 4: sOption1 = "Green thinks they're BEST"; break;
                            case 5: sOption1 = "Blue Reckons they're BEST"; break;
                        }
						
					}
					else
					{
						// Every fifth level asks for five goals. For example, iLevel 4 gives
						// (4+1)%5 == 0, so the text is "Score 5 Goals", while iLevel 5 gives 6%5 =
						// 1, so "Score 1 Goal". Update uses the same test to choose the level
						// music.
						if (!Cheat_PlayEmAll)
							if ((cLevel.iLevel + 1) % 5 == 0)
								sOption1 = "Score 5 Goals";
							else
								sOption1 = "Score 1 Goal";
					}
                    fOption1Scale=1f;
                    vOption1Pos.X=640f-Program.game.Font0.MeasureString(sOption1).X/2f*fOption1Scale;
                    vOption1Pos.Y=368f-Program.game.Font0.MeasureString(sOption1).Y/2f;
                    FadeState = FADESTATE.FS_ALL;
                    // All three layers start invisible so Update can ramp them up in order.
                    Program.game.fAlpha[0] = 0f;
                    Program.game.fAlpha[1] = 0f;
                    Program.game.fAlpha[2] = 0f;
                    // The screen music is stopped before the level-start cue plays. Level music
                    // starts later, from Update, once the last layer is fully visible.
                    if(MusicCue!=null)
                        { MusicCue.Stop(AudioStopOptions.Immediate); MusicCue=null; }
                    Sound.PlayCue(Sounds.LEVELSTART);
                    sButtonHelp1="";
                    sButtonHelp2="";
                break;
                case GAMESTATE.GS_FADEDOWN:
                    fTimer=FADE_ALL_TIME;
                    sOption1="";
                    FadeState = FADESTATE.FS_ALL;

                    // Fade-down starts with every layer where fade-up left it. Update lowers them
                    // in reverse order.
                    Sound.PlayCue(Sounds.ENDOFLEVEL);
                    if(MusicCue!=null)
                        { MusicCue.Stop(AudioStopOptions.Immediate); MusicCue=null; }
                    sButtonHelp1="";
                    sButtonHelp2="";
                break;
                case GAMESTATE.GS_ENDLEVEL:
                    fTimer=0f;
				
				
                        // diff is subtracted so the shown stage number counts from the
                        // difficulty's starting level. Any iDifficulty other than 1 or 2 leaves it
                        // at 0. Fade-down already incremented iLevel, so on difficulty 0 finishing
                        // iLevel 0 shows "stage 1".
                        int diff = 0;
                        if (Program.game.iDifficulty == 1) diff = cMenuItem.MED_LEVEL;
                        else if (Program.game.iDifficulty == 2) diff = cMenuItem.HARD_LEVEL;

                        sOption1 = "Congratulations\ncompleting stage " + Convert.ToString(cLevel.iLevel - diff) ;
                    fOption1Scale=1f;
                    vOption1Pos.X=640f-Program.game.Font0.MeasureString(sOption1).X/2f*fOption1Scale;
                    vOption1Pos.Y=288f-Program.game.Font0.MeasureString(sOption1).Y/2f;
                    MusicCue = Sound.Play(Sounds.MUSIC_TWEEN);
                    sButtonHelp1="Buy";
                    sButtonHelp2="Continue";
                    break;
                case GAMESTATE.GS_ENDSUPERLEVEL:
                    fTimer = 0f;

                    // Same offset as a normal level, with a different message and music cue.
                    int diff2 = 0;
                    if(Program.game.iDifficulty==1) diff2 = cMenuItem.MED_LEVEL;
                    else if(Program.game.iDifficulty==2) diff2 = cMenuItem.HARD_LEVEL;

                    sOption1 = "Most Excellent!\nSuper stage " + Convert.ToString(cLevel.iLevel - diff2) + " completed";
                    fOption1Scale=1f;
                    vOption1Pos.X=640f-Program.game.Font0.MeasureString(sOption1).X/2f*fOption1Scale;
                    vOption1Pos.Y=288f-Program.game.Font0.MeasureString(sOption1).Y/2f;
                    MusicCue = Sound.Play(Sounds.MUSIC_TWEEN5);
                    sButtonHelp1="Buy";
                    sButtonHelp2="Continue";
                break;
                case GAMESTATE.GS_COMPLETEGAME:
                    fTimer=0f;
                    // No music is started here. Fade-down already stopped and cleared MusicCue.
                    sOption1="Wowzers!\nYou completed the game!";
                    fOption1Scale=1f;
                    vOption1Pos.X=640f-Program.game.Font0.MeasureString(sOption1).X/2f*fOption1Scale;
                    vOption1Pos.Y=288f-Program.game.Font0.MeasureString(sOption1).Y/2f;
                    sButtonHelp1="Buy";
                    sButtonHelp2="Continue";
                break;
                case GAMESTATE.GS_ENDMULTI:
                    {
                        fTimer = 0f;
                        // Same 0–5 random pick, but here all six messages differ.
                        switch ((int)(Program.game.Rand.NextDouble() * 6))
                        {
                            case 0: sOption1 = "Great Job Teams\n Up for another ?"; break;
                            case 1: sOption1 = "Up for another ?"; break;
                            case 2: sOption1 = "Excellent Fight"; break;
                            case 3: sOption1 = "Now It's War"; break;
                            case 4: sOption1 = "Noone Expected That Result"; break;
                            case 5: sOption1 = "Don't Let them Win So Easily"; break;
                        }
                       
                        fOption1Scale = 1f;
                        vOption1Pos.X = 640f - Program.game.Font0.MeasureString(sOption1).X / 2f * fOption1Scale;
                        vOption1Pos.Y = 288f - Program.game.Font0.MeasureString(sOption1).Y / 2f;
                        MusicCue = Sound.Play(Sounds.MUSIC_TWEEN);
                        sButtonHelp1 = "Buy";
                        sButtonHelp2 = "Continue";
                    }
                    break;
                case GAMESTATE.GS_GAMEOVER:
                    fTimer = 0f;

                    // Game over does not increment iLevel, so +1 gives the same 1-based stage
                    // number the other end screens show. Team[0]'s current score is appended.
                    int diff3 = 0;
                    if (Program.game.iDifficulty == 1)
                        diff3 = cMenuItem.MED_LEVEL;
                    else if (Program.game.iDifficulty == 2)
                        diff3 = cMenuItem.HARD_LEVEL;

                    sOption1 = "I'm sorry you lost!\n    On Stage " + Convert.ToString(cLevel.iLevel +1 - diff3 ) + "\n Your Score " + Program.game.Team[0].iCurScore;
                    fOption1Scale = 1f;
                    vOption1Pos.X = 640f - Program.game.Font0.MeasureString(sOption1).X / 2f * fOption1Scale;
                    vOption1Pos.Y = 288f - Program.game.Font0.MeasureString(sOption1).Y / 2f;
                    MusicCue = Sound.Play(Sounds. MUSIC_GAMEOVER);
                    sButtonHelp1 = "Buy";
                    sButtonHelp2 = "Continue";
                            break;
            }

            State=_eNewState;
        }

        /// <summary>
        /// Each of the four pads is checked for a fresh press: pressed now and not pressed in
        /// OldInput[k]. The keyboard counts as any pad, so Enter or Pause works in the first pass
        /// of the loop. After a state change, break stops the remaining pads from acting on the
        /// same frame.
        /// </summary>
        public void Update(float _fTimeDelta)
        {
            if(State==GAMESTATE.GS_INACTIVE) return;

            // These first reads are replaced in the loop. NewInput2 is kept after the loop so it
            // can become OldInput2.
            GamePadState NewInput = GamePad.GetState(PlayerIndex.One );
            KeyboardState NewInput2 = Keyboard.GetState();
            for(int k = 0 ;k < 4;k++)
            {
                NewInput = GamePad.GetState((PlayerIndex)k);
                NewInput2 = Keyboard.GetState();
                if (State == GAMESTATE.GS_PLAYING)
                {
                    // Start on any pad, or the Pause key, pauses only during GS_PLAYING.
                    if ((NewInput.Buttons.Start == ButtonState.Pressed && OldInput[k].Buttons.Start != ButtonState.Pressed)
                        || (NewInput2.IsKeyDown(Keys.Pause) && !OldInput2.IsKeyDown(Keys.Pause)))
                    {
                        Sound.PlayCue(Sounds.MENUNEWPAGE);
                        SwitchState(GAMESTATE.GS_PAUSED);
                        // The main menu takes over update and draw while paused, on its pause
                        // screen.
                        Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_PAUSED);
                        break;
                    }
                }
                else if (State == GAMESTATE.GS_ENDMULTI)
                {
                    if ((NewInput.Buttons.A == ButtonState.Pressed && OldInput[k].Buttons.A != ButtonState.Pressed)
                        || (NewInput2.IsKeyDown(Keys.Enter) && !OldInput2.IsKeyDown(Keys.Enter)))
                    {
                        // The sound bank is reopened before the same iLevel is set up. iLevel was
                        // already advanced in fade-down, so this loads the next arena.
                        Sound.ShutSoundBankDown();
                        Sound.OpenSoundBankUp();

                        cLevel.SetupLevel(cLevel.iLevel, Program.game.GameState,false);
                        SwitchState(GAMESTATE.GS_FADEUP);
                        break;
                    }
                    else
                    if (Guide.IsTrialMode)
                    {
                        if (NewInput.Buttons.Y == ButtonState.Pressed && OldInput[k].Buttons.Y != ButtonState.Pressed)
                            Program.game.MarketplaceShow(k);
                    }
                }
                else if (State == GAMESTATE.GS_ENDLEVEL)
                {
                    if ((NewInput.Buttons.A == ButtonState.Pressed && OldInput[k].Buttons.A != ButtonState.Pressed)
                        || (NewInput2.IsKeyDown(Keys.Enter) && !OldInput2.IsKeyDown(Keys.Enter)))
                    {
                        // cLevel.SetupLevel loads the already advanced level. The tween music
                        // started here is stopped by the GS_FADEUP case.
                        cLevel.SetupLevel(cLevel.iLevel, Program.game.GameState,false);
                        SwitchState(GAMESTATE.GS_FADEUP);
                        break;
                    }
                    else
                    if (Guide.IsTrialMode)
                    {
                        if (NewInput.Buttons.Y == ButtonState.Pressed && OldInput[k].Buttons.Y != ButtonState.Pressed)
                            Program.game.MarketplaceShow(k);
                    }
                }
                else if(State==GAMESTATE.GS_ENDSUPERLEVEL)
                {
                    if((NewInput.Buttons.A==ButtonState.Pressed && OldInput[k].Buttons.A!=ButtonState.Pressed)
                        || (NewInput2.IsKeyDown(Keys.Enter) && !OldInput2.IsKeyDown(Keys.Enter)))
                    {
						// Same as a normal level end, but the sound bank is reopened after the
						// level is set up.
						cLevel.SetupLevel(cLevel.iLevel, Program.game.GameState, false);
                        Sound.ShutSoundBankDown();
                        Sound.OpenSoundBankUp();
                        SwitchState(GAMESTATE.GS_FADEUP);
                        break;
                    }
                    else
                    if (Guide.IsTrialMode)
                    {
                        if (NewInput.Buttons.Y == ButtonState.Pressed && OldInput[k].Buttons.Y != ButtonState.Pressed)
                            Program.game.MarketplaceShow(k);
                    }
                }
                else if (State == GAMESTATE.GS_COMPLETEGAME)
                {
                    if ((NewInput.Buttons.A == ButtonState.Pressed && OldInput[k].Buttons.A != ButtonState.Pressed)
                        || (NewInput2.IsKeyDown(Keys.Enter) && !OldInput2.IsKeyDown(Keys.Enter)))
                    {
                        // Returning to the main menu: the game state goes to the menu, this
                        // overlay goes inactive, the menu is reinitialised, music stops and
                        // globals are reset.
                        Program.game.GameState = Game1.GAMESTATE.GS_MENU;
                        SwitchState(GAMESTATE.GS_INACTIVE);
                        Program.game.Menu.Initalize();
                        if (MusicCue != null) { MusicCue.Stop(AudioStopOptions.Immediate); MusicCue = null; }
                        Program.game.InitGlobals();
                        break;

                    }
                    else
                    if (Guide.IsTrialMode)
                    {
                        if (NewInput.Buttons.Y == ButtonState.Pressed && OldInput[k].Buttons.Y != ButtonState.Pressed)
                            Program.game.MarketplaceShow(k);
                    }

                }
                else if (State == GAMESTATE.GS_GAMEOVER)
                {
                    if ((NewInput.Buttons.A == ButtonState.Pressed && OldInput[k].Buttons.A != ButtonState.Pressed)
                        || (NewInput2.IsKeyDown(Keys.Enter) && !OldInput2.IsKeyDown(Keys.Enter)))
                    {
                        // Same exit as completing the game, except the music is stopped first.
                        if (MusicCue != null) { MusicCue.Stop(AudioStopOptions.Immediate); MusicCue = null; }
                        Program.game.GameState = Game1.GAMESTATE.GS_MENU;
                        SwitchState(GAMESTATE.GS_INACTIVE);
                        Program.game.Menu.Initalize();
                        Program.game.InitGlobals();
                        break;
                    }
                    else
                    if (Guide.IsTrialMode)
                    {
                        if (NewInput.Buttons.Y == ButtonState.Pressed)
                        if (OldInput[k].Buttons.Y != ButtonState.Pressed)
                            Program.game.MarketplaceShow(k);
                    }

                }
            }

            // Fade-up worked through at 1 alpha per second: layer 0 reaches 0.5 at 0.5 s, which
            // starts layer 1. Layer 1 reaches 0.5 at 1.0 s, which starts layer 2, and layer 2 is
            // full at 2.0 s. Play begins once the 3 s timer runs out. Frame steps can push a layer
            // slightly past each threshold.
            if(State==GAMESTATE.GS_FADEUP)
            {
                fTimer-=_fTimeDelta;
                if(FadeState==FADESTATE.FS_ALL)
                {
                    Program.game.fAlpha[0]+=_fTimeDelta;
                    if(Program.game.fAlpha[0]>=1f) Program.game.fAlpha[0]=1f;
                    if(Program.game.fAlpha[0]>=FADE_STAGES_NEXT_TIME) Program.game.fAlpha[1]+=_fTimeDelta;
                    if(Program.game.fAlpha[1]>=1f) Program.game.fAlpha[1]=1f;
                    if(Program.game.fAlpha[1]>=FADE_STAGES_NEXT_TIME) Program.game.fAlpha[2]+=_fTimeDelta; 
                    // Full visibility on the last layer starts the level music. The null check
                    // makes it start once per fade-up, even though this test stays true on later
                    // frames.
                    if(Program.game.fAlpha[2]>=1f)
                    {
                        Program.game.fAlpha[2]=1f;
                        if(MusicCue==null)
                        {
    					// The same every-fifth-level test as the goal message picks MUSIC_LEVEL2.
    					if ((cLevel.iLevel + 1) % 5 != 0)
							MusicCue = Sound.Play(Sounds.MUSIC_LEVEL1);
						else
							MusicCue = Sound.Play(Sounds.MUSIC_LEVEL2);
					}
                    }

                    if(fTimer<0)
                    {
                        SwitchState(GAMESTATE.GS_PLAYING);
                    }
                }
            }
            else if(State==GAMESTATE.GS_FADEDOWN)
            {
                // The mirror of fade-up: layer 2 falls first, and layer 1 begins once it is at or
                // below 0.5, about 0.5 s in. Each layer is clamped at 0.
                fTimer-=_fTimeDelta;
                if(FadeState==FADESTATE.FS_ALL)
                {
                    Program.game.fAlpha[2]-=_fTimeDelta;
                    if(Program.game.fAlpha[2]<=0f) Program.game.fAlpha[2]=0f;
                    if(Program.game.fAlpha[2]<=FADE_STAGES_NEXT_TIME) Program.game.fAlpha[1]-=_fTimeDelta;
                    if(Program.game.fAlpha[1]<=0f) Program.game.fAlpha[1]=0f;
                    if(Program.game.fAlpha[1]<=FADE_STAGES_NEXT_TIME) Program.game.fAlpha[0]-=_fTimeDelta;
                    if(Program.game.fAlpha[0]<=0f) Program.game.fAlpha[0]=0f;
                    // At timeout the finish type chooses the next screen. Normal, super and
                    // multiplayer finishes advance iLevel, so the later SetupLevel call loads the
                    // next level. Completing the game does not advance it, and any other finish
                    // type is treated as game over.
                    if(fTimer<0)
                    {
                        if (cLevel.LevelFinishType == cLevel.LEVELFINISHED.LF_ENDLEVEL)
                        {
                            cLevel.iLevel++;
                            SwitchState(GAMESTATE.GS_ENDLEVEL);
                        }
                        else if (cLevel.LevelFinishType == cLevel.LEVELFINISHED.LF_ENDSUPER)
                        {
                            cLevel.iLevel++;
                            SwitchState(GAMESTATE.GS_ENDSUPERLEVEL);
                        }
                        else if (cLevel.LevelFinishType == cLevel.LEVELFINISHED.LF_ENDGAME)
                        {
                            SwitchState(GAMESTATE.GS_COMPLETEGAME);
                        }
                        else if (cLevel.LevelFinishType == cLevel.LEVELFINISHED.LF_ENDMULTI)
                        {
                            cLevel.iLevel++;
                            SwitchState(GAMESTATE.GS_ENDMULTI);
                        }
                        else
                        {
                            SwitchState(GAMESTATE.GS_GAMEOVER);
                        }
                    }
                }
            }
            else if(State==GAMESTATE.GS_PAUSED)
            {
                // While paused, the main menu does all the work. The input loop above has no
                // branch for GS_PAUSED.
                Program.game.Menu.Update(_fTimeDelta);
            }
            // These states are kept, one a pad, for next frame's fresh-press tests.
            for (int k = 0; k < 4; k++)
                OldInput[k] = GamePad.GetState((PlayerIndex)k);
            // The keyboard state from the last loop pass is stored, or from the pass that broke
            // out, so the next frame sees keys held now as old.
            OldInput2 = NewInput2;
        }

        /// <summary>
        /// Nothing is drawn while inactive, and pause is drawn by the main menu. In trial mode the
        /// message moves 120 up and both prompts appear, plus a sales text. The full game shows
        /// only the Continue prompt. Prompt sprites and positions come from Menu.Screens[0].
        /// </summary>
        public void Draw(SpriteBatch _Drawer)
        {
            if(State==GAMESTATE.GS_INACTIVE) return;

            if(State==GAMESTATE.GS_PAUSED)
                Program.game.Menu.Draw(_Drawer);
            else
            {
                // Trial layout: the raised message leaves room for the multi-line text drawn at
                // (170, 260) under the Buy prompt.
                if (Guide.IsTrialMode)
                {
                    Vector2 vPos = vOption1Pos;
                    vPos.Y -= 120;
                    _Drawer.DrawString(Program.game.Font0, sOption1, vPos, Color.Yellow, 0f, new Vector2(0F, 0F), fOption1Scale, SpriteEffects.None, 0f);
                    // During fade and play both prompts are empty, so only the message line is
                    // drawn.
                    if (sButtonHelp2 != "")
                    {
                        _Drawer.Draw(Program.game.Menu.Screens[0].ButtonHelp2Sprite, Program.game.Menu.Screens[0].vButtonHelp2SpritePos, Color.White);
                        _Drawer.DrawString(Program.game.Font2, sButtonHelp2, Program.game.Menu.Screens[0].vButtonHelp2Pos, Color.White, 0f, new Vector2(0F, 0F), 1f, SpriteEffects.None, 0f);
                    }
                    if (sButtonHelp1 != "")
                    {
                        _Drawer.Draw(Program.game.Menu.Screens[0].ButtonHelp3Sprite, Program.game.Menu.Screens[0].vButtonHelp1SpritePos, Color.White);
                        _Drawer.DrawString(Program.game.Font2, sButtonHelp1, Program.game.Menu.Screens[0].vButtonHelp1Pos, Color.White, 0f, new Vector2(0F, 0F), 1f, SpriteEffects.None, 0f);
                        string s = "Buy the Game now and Play all of the Levels filled with Exciting Features.\n Cooperative play (2 players play the Arcade mode together)\n "
                            + "Multiplayer Skirmish (up to 4 players battling it out)\n Aliens with special powers\n Multiball\n Multibat\n Shaped Bats\n\n These features and more await your playing pleasure.";
                        
                        // Every state that sets a message also sets the scale to 1, so this reset
                        // changes nothing visible.
                        fOption1Scale = 1f;
                        vPos.X = 170;
                        vPos.Y =  260;
                        _Drawer.DrawString(Program.game.Font1, s, vPos, Color.Silver, 0f, new Vector2(0F, 0F), 1f, SpriteEffects.None, 0f);
                    }
                }
                else
                {
                    // The full-game layout draws the message at its centred position and never
                    // shows the Buy prompt, even though end screens set sButtonHelp1.
                    _Drawer.DrawString(Program.game.Font0, sOption1, vOption1Pos, Color.Yellow, 0f, new Vector2(0F, 0F), fOption1Scale, SpriteEffects.None, 0f);
                    if (sButtonHelp2 != "")
                    {
                        _Drawer.Draw(Program.game.Menu.Screens[0].ButtonHelp2Sprite, Program.game.Menu.Screens[0].vButtonHelp2SpritePos, Color.White);
                        _Drawer.DrawString(Program.game.Font2, sButtonHelp2, Program.game.Menu.Screens[0].vButtonHelp2Pos, Color.White, 0f, new Vector2(0F, 0F), 1f, SpriteEffects.None, 0f);
                    }
                }
            }
        }

        /// <summary>
        /// Lets other game code check for pause without comparing State itself.
        /// </summary>
        public bool IsPaused()
        {
            return State==GAMESTATE.GS_PAUSED;
        }

        /// <summary>
        /// True only after a fade-up completes, until a pause, or until something else calls
        /// SwitchState.
        /// </summary>
        public bool IsPlaying()
        {
            return State==GAMESTATE.GS_PLAYING;
        }
    }

}
