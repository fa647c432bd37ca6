/*
 * Handles the sign-in screen for two-player cooperative mode. Each update polls all four gamepads
 * plus two keyboard layouts and assigns controllers to the two entries of the shared
 * cPlayer.iControllerIndex, where -1 means the slot is empty. A confirm press joins the next free
 * slot, or starts the game once both slots are filled. A back press removes that controller's
 * player, or leaves to the start screen if it had not joined. OldInput and OldInput2 keep the
 * previous frame's state so that each press acts only once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Pong {
    public class cJoinCooperativePage : cMenuScreen {
     
            
        string sPlayer1;
        string sPlayer2;
         
        /// <summary>
        /// The menu has a single blank item that does nothing. The title is centered horizontally
        /// at height 72.
        /// </summary>
        public cJoinCooperativePage() {

            cMenuItem[] items = new cMenuItem[]
            {
                new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_NONE,cMenuItem.MENUEVENT.ME_NONE, 0),
            };
            this.Items = items;
            sTitleText = "Sign In";
            vTitlePosition.X = (Game1.SCREEN_WIDTH / 2) - (Program.game.Font0.MeasureString(sTitleText).X / 2);
            vTitlePosition.Y = 72;
        }
       
        /// <summary>
        /// Only the labels are reset here. The slot assignments in cPlayer.iControllerIndex are
        /// left as they are.
        /// </summary>
        public override void Initalize() {
            sPlayer1 = "Waiting for Player";
            sPlayer2 = "Waiting for Player";
            
            base.Initalize();
        }
        public override void Update(float _fTimeDelta) {
            for (int i = 0; i < 4; ++i) {
                GamePadState state = GamePad.GetState((PlayerIndex)i);
                // The keyboard stands in for controllers 0 and 1 only. Enter and Escape act for
                // index 0, and E and Q act for index 1.
                KeyboardState KbState = Keyboard.GetState();

                bool bStart = false;
                bool bBack = false;
                if (i == 0) {
                    if (KbState.IsKeyDown(Keys.Enter) && OldInput2[i].IsKeyDown(Keys.Enter) == false)
                        bStart = true;
                    if (KbState.IsKeyDown(Keys.Escape) && OldInput2[i].IsKeyDown(Keys.Escape) == false)
                        bBack = true;

                }
                else if (i == 1) {
                    if (KbState.IsKeyDown(Keys.E) && OldInput2[i].IsKeyDown(Keys.E) == false)
                        bStart = true;
                    if (KbState.IsKeyDown(Keys.Q) && OldInput2[i].IsKeyDown(Keys.Q) == false)
                        bBack = true;

                }
                // && binds tighter than ||, so this branch runs on a new A press or on the
                // keyboard's confirm key.
                if (state.Buttons.A == ButtonState.Pressed && OldInput[i].Buttons.A != ButtonState.Pressed
                    || bStart == true) {
                    // Once both slots are filled, a confirm from any of the four controllers
                    // starts the game, even one that has not joined.
                    if (cPlayer.iControllerIndex[0] != -1 && cPlayer.iControllerIndex[1] != -1) {
                        Program.game.GameState = Game1.GAMESTATE.GS_COOPERATIVE;
                        int iLevel = 0;
                        // Difficulty picks the starting level as arcade mode does: 0 starts at
                        // level 0, 1 at level 30 and 2 at level 55. Any other value falls back to 0.
                        if (Program.game.iDifficulty == 1) iLevel = cMenuItem.MED_LEVEL;
                        else if (Program.game.iDifficulty == 2) iLevel = cMenuItem.HARD_LEVEL;

                       cLevel.SetupLevel(iLevel, Program.game.GameState, false);
                        Program.game.GameMenu.SwitchState(cGameMenu.GAMESTATE.GS_FADEUP);
                        // Returning here skips saving input for this and the later controllers in
                        // this frame.
                        return;
                    }
                    else // add player
                    {
                        bool bAlreadyPlaying = false;
                        // A controller that already holds a slot is not added a second time.
                        for (int j = 0; j < 2; ++j) {
                            if (cPlayer.iControllerIndex[j] == i)
                                bAlreadyPlaying = true;
                        }
                        if (bAlreadyPlaying == false) {
                            for (int j = 0; j < 2; ++j) {
                                // Fills the first empty slot. The label uses the controller's
                                // number plus one, so gamepad index 2 shows "Player 3".
                                if (cPlayer.iControllerIndex[j] == -1) {
                                    cPlayer.iControllerIndex[j] = i;
                                    if (j == 0)
                                        sPlayer1 = "Player " + (i + 1);
                                    else
                                        sPlayer2 = "Player " + (i + 1);
                                    break;
                                }
                            }

                        }
                    }

                }
                else if (state.Buttons.B == ButtonState.Pressed && OldInput[i].Buttons.B != ButtonState.Pressed
                   || bBack == true) {
                    // Looks for the slot held by the controller that pressed back. A controller
                    // without a slot backs out to the start screen and clears both slots.
                    int index = -1;
                    for (int j = 0; j < 2; ++j) {
                        if (cPlayer.iControllerIndex[j] == i) {
                            index = j;
                            break;
                        }
                    }
                    if (index == -1) {
                        Program.game.Menu.SwitchScreen((int)cMenu.SCREENS.S_START);
                        for (int j = 0; j < 2; ++j)
                            cPlayer.iControllerIndex[j] = -1;
                        return;
                    }
                    else {
                        // Only the leaving player's slot is freed. If slot 0 is freed, the next
                        // join fills slot 0 while slot 1 keeps its player.
                        cPlayer.iControllerIndex[index] = -1;
                        if (index == 0)
                            sPlayer1 = "Waiting for Player";
                        else
                            sPlayer2 = "Waiting for Player";
                    }
                }
               
                // Saved after the checks, so the next frame compares against this frame's input
                // for press detection.
                OldInput[i] = state;
                OldInput2[i] = KbState;
            }
            // The help label reads "Continue" only when both slots are filled, matching the
            // condition that starts the game.
            if (cPlayer.iControllerIndex[0] != -1 && cPlayer.iControllerIndex[1] != -1)
                sButtonHelp2 = "Continue";
            else
                sButtonHelp2 = "Join";
        }
        public override void Draw(SpriteBatch _Drawer) {
            _Drawer.DrawString(Program.game.Font0, sTitleText, vTitlePosition, Color.White);
            Vector2 vTextPos = Vector2.Zero;
            vTextPos.X = (Game1.SCREEN_WIDTH / 2) - (Program.game.Font0.MeasureString(sPlayer1).X / 2);
            vTextPos.Y = 200;
            // A label that differs from the placeholder text means a player has joined, so it is
            // drawn in yellow.
            if (sPlayer1 == "Waiting for Player")
                _Drawer.DrawString(Program.game.Font0, sPlayer1, vTextPos, Color.White);
            else
                _Drawer.DrawString(Program.game.Font0, sPlayer1, vTextPos, Color.Yellow);
            vTextPos.X = (Game1.SCREEN_WIDTH / 2) - (Program.game.Font0.MeasureString(sPlayer2).X / 2);
            vTextPos.Y += 100;
            if (sPlayer2 == "Waiting for Player")
                _Drawer.DrawString(Program.game.Font0, sPlayer2, vTextPos, Color.White);
            else
                _Drawer.DrawString(Program.game.Font0, sPlayer2, vTextPos, Color.Yellow);

            _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Font2, sButtonHelp1, vButtonHelp1Pos, Color.White);
        
            // Right-aligns the second help label so that its text ends 8 px before x 1036, with
            // its icon 80 px to the left of the text.
            vButtonHelp2Pos.X = 1036 - Program.game.Font2.MeasureString(sButtonHelp2).X - 8;
            vButtonHelp2SpritePos.X = vButtonHelp2Pos.X - 80;
            _Drawer.Draw(ButtonHelp2Sprite, vButtonHelp2SpritePos, Color.White);
            _Drawer.DrawString(Program.game.Font2, sButtonHelp2, vButtonHelp2Pos, Color.White);
        
        }
    }
}
