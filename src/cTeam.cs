using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    //====================================================================================================
    // Team class
    // 
    // Purpose: To represent a Team of cPlayer bats.
    //====================================================================================================
    public class cTeam
    {
        public const int MAX_LIVES = 5;

        int iIndex;

        public int iNumLives;
        public int iScored;

        public int iCurScore;

        public bool bHumanTeam;

        Texture2D LivesModel;

        public int iFirstAITeamMember;


        //====================================================================================================
        // Constructor
        // Param1: _iIndex - the index of this team
        //====================================================================================================
        public cTeam( int _iIndex )
        {
            // Set our index
            iIndex = _iIndex;
            // Load our model
            LivesModel = Program.game.Content.Load<Texture2D>( "Ball" );

            iFirstAITeamMember = 0;
        }
        //====================================================================================================




        //====================================================================================================
        //====================================================================================================
        public void SetupLevel()
        {
            // Reset our scored
            iScored = 0;


            // Is this a human Team?
            bHumanTeam = false;
            // Team index times three picks the slot in PlayerInfo that decides whether this team
            // counts as human; team 0 reads slot 0, team 1 reads slot 3.
            int iCheck = iIndex * 3;
            if ( cLevel.ScratchLevelData.PlayerInfo[ iCheck ] == cLevel.PLAYERTYPE.PT_LOCAL ||
                 cLevel.ScratchLevelData.PlayerInfo[ iCheck ] == cLevel.PLAYERTYPE.PT_REMOTE ||
                 cLevel.ScratchLevelData.PlayerInfo[ iCheck ] == cLevel.PLAYERTYPE.PT_LOCALSIDEBY )
            {
                bHumanTeam = true;
            }

            // Figure out who is our first AI Linked to player
            for ( int i = 0; i < 4; i++ )
            {
                // Scans slots 0 to 3 and keeps the last slot marked PT_LINKEDTO3, so with several
                // matches the highest index wins; with none, the previous value stays.
                if ( cLevel.ScratchLevelData.PlayerInfo[ i ] == cLevel.PLAYERTYPE.PT_LINKEDTO3 )
                {
                    iFirstAITeamMember = i;
                }
            }
        }
        //====================================================================================================


        
        
        //====================================================================================================
        // Function InitGlobals
        //====================================================================================================
        public void InitGlobals()
        {
            // Lives and total score are reset only here, not in SetupLevel, so they carry over
            // from level to level until InitGlobals is called again.
            iNumLives = MAX_LIVES;
            iCurScore = 0;
        }
        //====================================================================================================






        //====================================================================================================
        // Function Draw
        //====================================================================================================
        public void Draw( SpriteBatch _Drawer )
        {
            Vector4 vColor = new Vector4();

            Vector2 vDrawPos = new Vector2( 0, 0 );
            // Used for the right-hand lives row: 1280 - 576 + 256 + 96 = 1056.
            float fWindowWidth = 576.0f; // The width of the play window - used for drawing

            // Set our color:
            vColor = Game1.ColDefs[ 0 ].ToVector4();
            // Score and lives fade with alpha slot 2, while the points counter below uses slot 0.
            vColor.W = Program.game.fAlpha[ 2 ];

            Color DrawColor = new Color( vColor );

            if ( bHumanTeam || Program.game.IsMultiplayerMode() == true )
            {
                // Setup
                vDrawPos.Y = 44;
                string sDrawScore = Convert.ToString( iCurScore );

                if ( iIndex == 0 )
                {
                    vDrawPos.X = 256 + 0;
                }
                else // iIndex == 1
                {
                    // Right-aligns the score so its last character ends at x = 1024 whatever the
                    // number of digits.
                    vDrawPos.X = (1024 + 0) - Program.game.Font1.MeasureString( sDrawScore ).X; // offset for the string length
                }

                // Draw our score!
                _Drawer.DrawString( Program.game.Font1, sDrawScore,
                                    vDrawPos, DrawColor, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f );



                // Now draw our lives
                if ( Program.game.IsMultiplayerMode() == false )
                {
                    vDrawPos.Y = 50;
                    if ( iIndex == 0 )
                    {
                        vDrawPos.X = 256 + 96;
                    }
                    else // iIndex == 1
                    {
                        vDrawPos.X = (1280 - fWindowWidth + 256) + 96;
                    }

                    // Draw all our lives that we have
                    for ( int i = 0; i < ( iNumLives - 1 ); i++ ) // Minus One - since we subtract lives when we score
                                                                  //  because... Pong originally didn't have that.
                    {
                        _Drawer.Draw( LivesModel, vDrawPos, DrawColor );
                        vDrawPos.X += 32;
                    }
                }
            }

            // We need to draw the Stage names for Non multiplayer modes

            if ( Program.game.IsMultiplayerMode() == false )
            {
                int iStageOff = 0;
				
				// Difficulty shifts the stage number down so each difficulty's stage count starts
				// again at 1; e.g. at difficulty 1 and cLevel.iLevel 30 this shows "Stage: 1".
				if ( Program.game.iDifficulty == 1 )
                {
					iStageOff = cMenuItem.MED_LEVEL;
				}
                else if ( Program.game.iDifficulty == 2 )
                {
					iStageOff = cMenuItem.HARD_LEVEL;
				}
				
                // Get our stage
                string sDrawStage = "Stage: " + Convert.ToString( cLevel.iLevel + 1 - iStageOff );

                {// Stage:
                    vDrawPos.Y = 44;

                    vDrawPos.X = 1024 + 0;


                    // Draw our stage!
                    _Drawer.DrawString( Program.game.Font1, sDrawStage,
                                        vDrawPos, DrawColor, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f );

                }
            }



            // Draw our points scored -----------------------
            string sPointsString = Convert.ToString( iScored );
            Vector2 vScorePos = new Vector2();

            if ( iIndex == 0 )
            {
                vScorePos.X = 480; // Magic Number
            }
            else // iIndex == 1
            {
                // Mirrors team 0's x of 480 from the right edge of a 1280-wide screen, less the
                // string's drawn width (Font2 at 2.6), so both counters sit the same distance from
                // their edges.
                vScorePos.X = 1280 - (Program.game.Font2.MeasureString( sPointsString ).X * 2.6f + 480);
            }


            vScorePos.Y = 72; // Magic number

            // Set our Alpha - cheap way
            // Set our color:
            vColor = Game1.ColDefs[ 0 ].ToVector4();
            vColor.W = Program.game.fAlpha[ 0 ];

            Color ScoreColor = new Color( vColor );

            // DRAW
            _Drawer.DrawString( Program.game.Font2, sPointsString,
                                vScorePos, ScoreColor, 0.0f, Vector2.Zero, 2.6f, SpriteEffects.None, 0.0f );

        }
        //====================================================================================================






        //====================================================================================================
        // Function DoWinLoseConditions
        //====================================================================================================
        public void DoWinLoseConditions()
        {
            // Assumes exactly two teams, indexed 0 and 1.
            int iOtherTeam = (iIndex == 0) ? 1 : 0;

            // +1 point to us
            iScored++;
            // Points are always counted; only the point-based win condition can end the level
            // here, and only a human team (or anyone in multiplayer) can trigger it.
            if ( cLevel.ScratchLevelData.iWinCondition == cLevel.WINTYPES.WT_SCOREX )
            {
                // Get out only if winning by points.
                // If winning some other way, we have to make
                // sure that the points still are updated!
                if ( bHumanTeam || Program.game.IsMultiplayerMode() == true )
                {
                    if ( iScored >= cLevel.ScratchLevelData.iWinningScore )
                    {
                        // WIN!
                        if ( Program.game.IsMultiplayerMode() == false )
                        {
                            // Every fifth level (iLevel 4, 9, 14...) ends as LF_ENDSUPER instead
                            // of a normal level end.
                            if ( ( cLevel.iLevel + 1 ) % 5 == 0 )
                            {
                                cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_ENDSUPER;
                            }
                            else
                            {
                                cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_ENDLEVEL;
                            }
                        }
                        else
                        {
                            cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_ENDMULTI;
                        }

                        Program.game.GameMenu.SwitchState( cGameMenu.GAMESTATE.GS_FADEDOWN );
                        // Returning here skips the life loss below, so the winning point never
                        // also costs the other side a life.
                        return;
                    }
                }
            }


            // -1 lives for the other team if they have human players
            if ( Program.game.Team[ iOtherTeam ].bHumanTeam == true )
            {
                // AI teams never lose lives, so an all-AI opponent can never cause LT_LOSEGUYS.
                Program.game.Team[ iOtherTeam ].iNumLives--;
            }

            switch ( cLevel.ScratchLevelData.iLostCondition )
            {
                case cLevel.LOSTTYPES.LT_NONE:

                    // Don't do anything here since there's no condition...
                    break;

                case cLevel.LOSTTYPES.LT_LOSEGUYS:
                    // iNumLives is not clamped and may go below zero; any value at or under zero
                    // fails the level.
                    if ( Program.game.Team[ iOtherTeam ].iNumLives <= 0 )
                    {
                        // LOSE!!!!!

                        cLevel.LevelFinishType = cLevel.LEVELFINISHED.LF_FAILED;

                        Program.game.GameMenu.SwitchState( cGameMenu.GAMESTATE.GS_FADEDOWN );
                    }

                    break;
            }

        }
        //====================================================================================================
    }
}
