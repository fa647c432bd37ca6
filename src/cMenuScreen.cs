/*
 * Base class for a menu page. A subclass's constructor fills Items and the title, and each page
 * loads the four controller-hint textures when built. Initalize puts the highlight back on the
 * first item and records the current pad and keyboard state, so a button still held from the last
 * page does not count as a new press. It also lays out the hint captions and stops all four pads
 * vibrating. Update lets any of four pads, and two keyboard layouts, step the highlight up or down
 * with wrap-around, then ticks every item. Draw paints the title, any hint with a non-empty
 * caption, and the items.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Pong
{
    /// <summary>
    /// Initalize reads Items[0] directly, so a subclass must set a non-empty Items before calling
    /// it; an empty array throws there.
    /// </summary>
    public abstract class cMenuScreen
    {
        protected string    sTitleText;
        protected Vector2   vTitlePosition;

        public const Int32 BUTTONHELP_X = 244;
        public const Int32 BUTTONHELP_Y = 600;

        public Texture2D ButtonHelp1Sprite;
        public Vector2   vButtonHelp1SpritePos;
        public string    sButtonHelp1;
        public Vector2   vButtonHelp1Pos;

        public Texture2D ButtonHelp2Sprite;
        public Vector2   vButtonHelp2SpritePos;
        public string    sButtonHelp2;
        public Vector2   vButtonHelp2Pos;

        public Texture2D ButtonHelp3Sprite;

        public Texture2D ButtonHelp4Sprite;
        public Vector2 vButtonHelp4SpritePos;
        public string sButtonHelp4;
        public Vector2 vButtonHelp4Pos;


        public cMenuItem[] Items;
        public int iCurrentSelection;
        /// <summary>
        /// One stored state per input slot. All four read the same keyboard, but only slots 0 and 1
        /// check any keys.
        /// </summary>
        protected KeyboardState[] OldInput2 = new KeyboardState[4]; 
        protected GamePadState[] OldInput = new GamePadState[4]; 

        public cMenuScreen()
        {

            string sFilepath = @"buttons/xboxControllerButtonB";
            ButtonHelp1Sprite = Program.game.Content.Load<Texture2D>(sFilepath);

            sFilepath = @"buttons/xboxControllerButtonA";
            ButtonHelp2Sprite = Program.game.Content.Load<Texture2D>(sFilepath);

            sFilepath = @"buttons/xboxControllerButtonY";
            ButtonHelp3Sprite = Program.game.Content.Load<Texture2D>(sFilepath);

            sFilepath = @"buttons/xboxControllerDPad";
            ButtonHelp4Sprite = Program.game.Content.Load<Texture2D>(sFilepath);
        }

        public virtual void Initalize()
        {
            iCurrentSelection = 0;
            foreach (cMenuItem Item in Items)
            {
                Item.Initalize();
            }
            Items[iCurrentSelection].Select();

            // Taking the states now, before the first Update, means only a change after the page
            // opens is seen as a press.
            for (int i = 0; i < 4; i++)
            {
                OldInput[i] = GamePad.GetState((PlayerIndex)i);
                OldInput2[i] = Keyboard.GetState();

            }
            sButtonHelp1 = "Back";
            vButtonHelp1Pos.X = 324.0f;
            vButtonHelp1Pos.Y = 600.0f;
            vButtonHelp1SpritePos.X = vButtonHelp1Pos.X - 80.0f;
            vButtonHelp1SpritePos.Y = vButtonHelp1Pos.Y - 16.0f;

            sButtonHelp2 = "Select";
            // Right-aligns "Select" so its text ends 8 px before x = 1036, with the sprite 80 px
            // to its left. For a caption 100 px wide, the text starts at 928 and the sprite at
            // 848.
            vButtonHelp2Pos.X = 1036.0f-Program.game.Font2.MeasureString(sButtonHelp2).X - 8.0f;
            vButtonHelp2Pos.Y = 600.0f;
            vButtonHelp2SpritePos.X = vButtonHelp2Pos.X - 80.0f;
            vButtonHelp2SpritePos.Y = vButtonHelp2Pos.Y - 16.0f;

            sButtonHelp4 = "";
            vButtonHelp4Pos.X = 540.0f;
            vButtonHelp4Pos.Y = 600.0f;
            vButtonHelp4SpritePos.X = vButtonHelp4Pos.X - 80.0f;
            vButtonHelp4SpritePos.Y = vButtonHelp4Pos.Y - 16.0f;

            // Stops any rumble still running on all four pads, such as the one started when a team
            // concedes a goal.
            for (int i = 0; i < 4; i++)
            {
                Program.game.SetVibration(i, 0.0f, 0.0f, 0.0f);
            }
        }
        public virtual void Update( float _fTimeDelta )
        {
            // Each slot moves the highlight on its own, starting from iCurrentSelection, which the
            // loop updates. So two pads pressing Down on the same frame move it two items.
            for (int i = 0; i < 4; i++)
            {
                GamePadState Input = GamePad.GetState((PlayerIndex)i);

                KeyboardState CurrentKeys = Keyboard.GetState();

                int iNewSelection = iCurrentSelection;
                bool    bNextItem = false;
                bool    bPrevItem = false;

                // Slot 0 steers with the arrow keys and slot 1 with S and W. For slots 2 and 3 the
                // keyboard state is only stored.
                if (i == 0)
                {
                    if (CurrentKeys.IsKeyDown(Keys.Down) && !OldInput2[i].IsKeyDown(Keys.Down))
                    {
                        bNextItem = true;
                    }
                    if (CurrentKeys.IsKeyDown(Keys.Up) && !OldInput2[i].IsKeyDown(Keys.Up))
                    {
                        bPrevItem = true;
                    }
                }
                else if (i == 1)
                {
                    if (CurrentKeys.IsKeyDown(Keys.S) && !OldInput2[i].IsKeyDown(Keys.S))
                    {
                        bNextItem = true;
                    }
                    if (CurrentKeys.IsKeyDown(Keys.W) && !OldInput2[i].IsKeyDown(Keys.W))
                    {
                        bPrevItem = true;
                    }
                }

                // A move needs an edge: a D-pad press not held last frame, or the stick crossing
                // -0.2. Down is checked first, so it wins when both happen. Wrap example: with two
                // items, Down on item 1 goes to 0.
                if ((Input.DPad.Down == ButtonState.Pressed && OldInput[i].DPad.Down != ButtonState.Pressed) || (Input.ThumbSticks.Left.Y <= -0.2f && OldInput[i].ThumbSticks.Left.Y > -0.2f) || bNextItem == true)
                {
                    iNewSelection = iNewSelection + 1;
                    if (iNewSelection >= Items.Length)
                        iNewSelection = 0;
                }
                else if ((Input.DPad.Up == ButtonState.Pressed && OldInput[i].DPad.Up != ButtonState.Pressed) || (Input.ThumbSticks.Left.Y > 0.2f && System.Math.Abs(OldInput[i].ThumbSticks.Left.Y) < 0.2f) || bPrevItem == true)
                {
                    iNewSelection = iNewSelection - 1;
                    if (iNewSelection < 0)
                        iNewSelection = Items.Length - 1;
                }

                // The old item is deselected before the new one is selected, and the sound plays
                // only on an actual change.
                if (iNewSelection != iCurrentSelection)
                {
                    Items[iCurrentSelection].Deselect();
                    Items[iNewSelection].Select();
                    Sound.PlayCue(Sounds.BALLHITEDGES);
                    iCurrentSelection = iNewSelection;
                }

                // Stored every frame even when nothing moved, so a held button or tilted stick
                // gives one step, not a repeat.
                OldInput[i] = Input;
                OldInput2[i] = CurrentKeys;
            }
            foreach (cMenuItem Item in Items)
            {
                Item.Update(_fTimeDelta);
            }
        }
        public virtual void Draw(SpriteBatch _Drawer)
        {
            _Drawer.DrawString(Program.game.Font0, sTitleText, vTitlePosition, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f );
            // An empty caption hides both its sprite and its text. sButtonHelp4 starts empty, so
            // the D-pad hint shows only if a subclass gives it text.
            if (sButtonHelp1 != "")
            {
                _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
                _Drawer.DrawString( Program.game.Font2, sButtonHelp1, vButtonHelp1Pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }

            if (sButtonHelp2 != "")
            {
                _Drawer.Draw(ButtonHelp2Sprite, vButtonHelp2SpritePos, Color.White);
                _Drawer.DrawString(Program.game.Font2, sButtonHelp2, vButtonHelp2Pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }
            if (sButtonHelp4 != "")
            {
                _Drawer.Draw(ButtonHelp4Sprite, vButtonHelp4SpritePos, Color.White);
                _Drawer.DrawString(Program.game.Font2, sButtonHelp4, vButtonHelp4Pos, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }
            foreach (cMenuItem Item in Items)
            {
                Item.Draw( _Drawer );
            }
        }
        public virtual void Unload()
        {
            // The content manager owns the button textures and hands the same ones to every page
            // built, so a page lets go of them without disposing them.
            ButtonHelp1Sprite = null;
            ButtonHelp2Sprite = null;

            foreach (cMenuItem Item in Items)
            {
                Item.Unload();
            }
        }
    }

    public class cMultiplayerPage : cMenuScreen
    {
        public cMultiplayerPage()
        {
            cMenuItem ArcadeItem = new cMenuItem("Co-op Arcade Mode", new Vector2(640, 360), cMenuItem.MENUEVENT.ME_GOTOJOINCOOPERATIVEPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 0);
            // Items sit 80 px apart on the centre line. Both share ME_GOTOTITLEPAGE as their
            // second event.
            cMenuItem SkirmishItem = new cMenuItem("Skirmish", new Vector2(640, 360 + 80), cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 0);
 
            this.Items = new cMenuItem[] { ArcadeItem, SkirmishItem };

            sTitleText = "Multiplayer";
            // Centres the title at x = 640: a title 300 px wide starts at 490.
            vTitlePosition.X = 640.0f - Program.game.Font0.MeasureString(sTitleText).X/2.0f;
            vTitlePosition.Y = 72.0f;
        }
    }
}
