using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// Options page for difficulty, music volume, SFX volume and rumble; every item goes back to
    /// the title page through the back action.
    /// </summary>
    public class cOptionsPage : cMenuScreen
    {
        public cOptionsPage()
        {
            // Create our menu items
            cMenuItem OptionsDifficulty = new cMenuItem( "Difficulty", new Vector2( 620, 300 ), cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 2 );
            cMenuItem OptionsMusicVol = new cMenuItem( "Music Volume", new Vector2( 620, 380 ), cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 2 );
            cMenuItem OptionsSFXVol = new cMenuItem( "SFX Volume", new Vector2( 620, 460 ), cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 2 );
            cMenuItem OptionsRumble = new cMenuItem( "Rumble", new Vector2( 620, 540 ), cMenuItem.MENUEVENT.ME_NONE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 2 );

            // Do our items list
            Items = new cMenuItem[] { OptionsDifficulty, OptionsMusicVol, OptionsSFXVol, OptionsRumble };

            // Set our title text
            sTitleText = "Options";
            // Get our width and offsets from the Font for our title:
            vTitlePosition.X = 640.0f - Program.game.Font0.MeasureString( sTitleText ).X / 2.0f;
            vTitlePosition.Y = 72;
        }

        /// <summary>
        /// The base Initalize runs first so the help text set here is not overwritten.
        /// </summary>
        public override void Initalize()
        {
            // Set our initial index also (do the base class first)
            base.Initalize();

            // Set our customized help buttons (need the "change value")
            sButtonHelp4 = "Change Value";
        }

        /// <summary>
        /// Polls all four controllers every frame, so any of them can drive the menu; keyboard
        /// arrows count as controller 0 and WASD as controller 1.
        /// </summary>
        public override void Update( float _fTimeDelta )
        {
            // Handle our input

            for ( int i = 0; i < 4; i++ ) // We need to check all the controllers now to allow for switching who
                                          //  can control the menu
            {
                // Our current GamePadState
                GamePadState CurrentControllerState = GamePad.GetState( (PlayerIndex)i );

                // The keyboard state
                KeyboardState CurrentKeyboardState = Keyboard.GetState();


                // Starts from the current selection so each controller moves it in turn within the
                // same frame.
                int iNewSelIndex = iCurrentSelection;
                bool bAcceptDown = false;
                bool bAcceptUp = false;
                // Up-down to change our current selection
                // Controller 0:
                if ( i == 0 )
                {
                    // Down to change the current selection down
                    if ( CurrentKeyboardState.IsKeyDown( Keys.Down ) == true && OldInput2[ i ].IsKeyDown( Keys.Down ) == false )
                        bAcceptDown = true;

                    // Up to change the current selection up
                    if ( CurrentKeyboardState.IsKeyDown( Keys.Up ) == true && OldInput2[ i ].IsKeyDown( Keys.Up ) == false )
                        bAcceptUp = true;
                }
                else if ( i == 1 )
                {
                    // Down to change the current selection down
                    if ( CurrentKeyboardState.IsKeyDown( Keys.S ) == true && OldInput2[ i ].IsKeyDown( Keys.S ) == false )
                        bAcceptDown = true;

                    // Up to change the current selection up
                    if ( CurrentKeyboardState.IsKeyDown( Keys.W ) == true && OldInput2[ i ].IsKeyDown( Keys.W ) == false )
                        bAcceptUp = true;
                }

                // Down to change the current selection down
                if ( ( ( CurrentControllerState.DPad.Down == ButtonState.Pressed && OldInput[ i ].DPad.Down != ButtonState.Pressed ) ||
                       ( CurrentControllerState.ThumbSticks.Left.Y < 0.0f && Math.Abs( OldInput[ i ].ThumbSticks.Left.Y ) < 0.001f ) ) || // Radio buttons need to respond for it to "Feel Right"
                       bAcceptDown == true )
                {
                    // Change our current selection to change the displayed highlight
                    iNewSelIndex++;
                    // Selection wraps around at both ends of the item list.
                    if ( iNewSelIndex >= Items.Length )
                        iNewSelIndex = 0;
                }
                else
                if ( ( ( CurrentControllerState.DPad.Up == ButtonState.Pressed && OldInput[ i ].DPad.Up != ButtonState.Pressed ) ||
                       ( CurrentControllerState.ThumbSticks.Left.Y > 0.0f && Math.Abs( OldInput[ i ].ThumbSticks.Left.Y ) < 0.001f ) ) ||
                       bAcceptUp == true )
                {
                    // Change our current selection to change the displayed highlight
                    iNewSelIndex--;
                    if ( iNewSelIndex < 0 )
                        iNewSelIndex = Items.Length - 1;
                }



                // See if we need to play the leaving blip for the selection before we change it
                if ( iNewSelIndex != iCurrentSelection )
                {
                    Items[ iCurrentSelection ].Deselect();
                    Items[ iNewSelIndex ].Select();

                    // The sound only plays when the selection actually moved.
                    Sound.PlayCue( Sounds.BALLHITEDGES );

                    iCurrentSelection = iNewSelIndex;
                }






                // Change our various settings if the can change.
                // Change the value when left or right arrow key is pressed
                bool bGoLeft = false;
                bool bGoRight = false;

                int iVal = 0;
                // What value we are currently setting....
                // Difficulty
                if ( iCurrentSelection == 0 )
                {
                    iVal = Program.game.iDifficulty;
                }
                // Music Vol
                else if ( iCurrentSelection == 1 )
                {
                    iVal = Sound.MusicVol;
                }
                // SFX Vol
                else if ( iCurrentSelection == 2 )
                {
                    iVal = Sound.SFXVol;
                }
                // Rumble
                else
                {
                    // Convert from bool to int to make the value change easier
                    iVal = (Program.game.bRumble == true) ? 1 : 0;
                }

                // Check our old value to know if we have to do stuff on change
                int iOldVal = iVal;
                // Volume sliders repeat every frame while held (no edge check), stepping 1 percent
                // per frame; difficulty and rumble below only change on a fresh press.
                if ( iCurrentSelection == 1 || iCurrentSelection == 2 ) // Music and SFX volume
                {
                    // Check our changing condition
                    if ( i == 0 )
                    {
                        if ( CurrentKeyboardState.IsKeyDown( Keys.Right ) == true )
                            bGoRight = true;
                        if ( CurrentKeyboardState.IsKeyDown( Keys.Left ) == true )
                            bGoLeft = true;
                    }
                    else if ( i == 1 )
                    {
                        if ( CurrentKeyboardState.IsKeyDown( Keys.D ) == true )
                            bGoRight = true;
                        if ( CurrentKeyboardState.IsKeyDown( Keys.A ) == true )
                            bGoLeft = true;
                    }



                    // D-pad right counts only while held across two frames, so the first frame of
                    // a press is ignored; the stick needs more than 0.4 of a push.
                    if ( ( ( CurrentControllerState.DPad.Right == ButtonState.Pressed && OldInput[ i ].DPad.Right == ButtonState.Pressed ) ||
                         ( CurrentControllerState.ThumbSticks.Left.X > 0.4f ||
                           bGoRight == true ) ) )
                    {
                        iVal++;

                        // Do our limiting value shit
                        
                        if( iVal > 100 )
                            iVal = 100;
                    }
                    else if ( CurrentControllerState.DPad.Left == ButtonState.Pressed && OldInput[ i ].DPad.Left == ButtonState.Pressed ||
                              ( CurrentControllerState.ThumbSticks.Left.X < -0.4f ||
                                bGoLeft == true ) )
                    {
                        iVal--;

                        // Do our limiting value shit

                        if ( iVal <= 0 )
                            iVal = 0;
                    }
                }
                else // Difficulty and Rumble
                {
                    // Check our changing condition
                    if ( i == 0 )
                    {
                        // Here the keys only count on the frame they go down, so holding them
                        // changes the value once.
                        if ( CurrentKeyboardState.IsKeyDown( Keys.Right ) == true && OldInput2[ i ].IsKeyDown( Keys.Right ) == false )
                            bGoRight = true;
                        if ( CurrentKeyboardState.IsKeyDown( Keys.Left ) == true && OldInput2[ i ].IsKeyDown( Keys.Left ) == false )
                            bGoLeft = true;
                    }
                    else if ( i == 1 )
                    {
                        if ( CurrentKeyboardState.IsKeyDown( Keys.D ) == true && OldInput2[ i ].IsKeyDown( Keys.D ) == false )
                            bGoRight = true;
                        if ( CurrentKeyboardState.IsKeyDown( Keys.A ) == true && OldInput2[ i ].IsKeyDown( Keys.A ) == false )
                            bGoLeft = true;
                    }


                    if ( CurrentControllerState.DPad.Left == ButtonState.Pressed && OldInput[ i ].DPad.Left != ButtonState.Pressed ||
                         ( CurrentControllerState.ThumbSticks.Left.X < 0.0f && Math.Abs( OldInput[ i ].ThumbSticks.Left.X ) < 0.001f ) ||
                         bGoLeft == true )
                    {
                        iVal--;
                    }
                    else if( CurrentControllerState.DPad.Right == ButtonState.Pressed && OldInput[ i ].DPad.Right != ButtonState.Pressed ||
                             ( CurrentControllerState.ThumbSticks.Left.X > 0.0f && Math.Abs( OldInput[ i ].ThumbSticks.Left.X ) < 0.001f ) ||
                             bGoRight == true )
                    {
                        iVal++;
                    }
                }



                // Do our limiting and value setting for all values
                // Difficulty
                if ( iCurrentSelection == 0 )
                {
                    // limit it
                    if ( iVal < 0 ) iVal = 0;
                    // Difficulty is clamped to 0..2 and does not wrap, unlike rumble.
                    if ( iVal > 2 ) iVal = 2;

                    // set it
                    Program.game.iDifficulty = iVal;
                }
                // Music Vol
                else if ( iCurrentSelection == 1 )
                {
                    // Limiting is done above in the incrament stuff

                    // set it
                    Sound.MusicVol = iVal;
                }
                // SFX Vol
                else if ( iCurrentSelection == 2 )
                {
                    // Limiting is done above in the incrament stuff

                    // set it
                    Sound.SFXVol = iVal;
                }
                // Rumble
                else
                {
                    // limit it
                    if ( iVal < 0 ) iVal = 1; // Go it from 0 to 1 to -1 back to 0
                    // Rumble wraps so either direction toggles it: 0 - 1 gives 1, 1 + 1 gives 0.
                    if ( iVal > 1 ) iVal = 0;

                    // Apply it
                    Program.game.bRumble = (iVal == 1);
                }


                // Do our rumble change now too, so that it "confirms" the change and what it feels like
                // Always update our Old Input
                OldInput[ i ] = CurrentControllerState;
                // Old input is saved before the change is applied, so the next frame's edge checks
                // compare against this frame.
                OldInput2[ i ] = CurrentKeyboardState;

                // Side effects only run when the value changed, so volume is not pushed and rumble
                // is not restarted every frame.
                if ( iOldVal != iVal )
                {
                    if ( iCurrentSelection == 1 || iCurrentSelection == 2 ) // Audio level changes
                    {
                        Sound.SetVolumes( Sound.SFXVol, Sound.MusicVol );
                    }
                    else if ( iCurrentSelection == 3 ) // Rumble Change
                    {
                        if ( Program.game.bRumble == true )
                        {
                            // Only the controller that turned rumble on is buzzed as feedback;
                            // turning it off stops all four.
                            Program.game.SetVibration( i, 1.0f, 0.5f, 0.5f );
                        }
                        else
                        {
                            for ( int j = 0; j < 4; j++ )
                            {
                                Program.game.SetVibration( j, 0.0f, 0.0f, 0.0f );
                            }
                        }
                    }
                }

            }

            // Update our text on our menu items

            // MusicVol:
            Items[ 1 ].Text = string.Concat( "Music Volume    ", Convert.ToString( Sound.MusicVol ), "%" );
            // SFX Vol:
            Items[ 2 ].Text = string.Concat( "SFX Volume      ", Convert.ToString( Sound.SFXVol ), "%" );
            // Rumble:
            if ( Program.game.bRumble == true )
            {
                // Item texts are rebuilt from the live settings every frame, so changes made
                // elsewhere also show up here.
                Items[ 3 ].Text = "Rumble       On";
            }
            else
            {
                Items[ 3 ].Text = "Rumble       Off";
            }
            // Difficulty
            if ( Program.game.iDifficulty == 0 ) // Easy
            {
                Items[ 0 ].Text = "Difficulty       Easy";
            }
            else if ( Program.game.iDifficulty == 1 ) // Normal
            {
                Items[ 0 ].Text = "Difficulty       Normal";
            }
            else                              // Hard
            {
                // Any difficulty other than 0 or 1 is shown as Hard.
                Items[ 0 ].Text = "Difficulty       Hard";
            }



            // Update all our menu item drawing
            foreach ( cMenuItem Item in Items )
            {
                Item.Update( _fTimeDelta );
            }
        }
    }
}
