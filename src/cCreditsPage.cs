/*
 * Draws a fixed credits screen: each role heading and its credited names are centred horizontally
 * on a 1280-pixel-wide layout and stacked at set vertical steps below the page title. The page
 * holds one menu item with no text, and both of that item's events lead back to the title page.
 * Update only advances that item, and Draw renders the title, the credit lines and, when set, the
 * first button-help prompt.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{
    public class cCreditsPage : cMenuScreen
    {
        public cCreditsPage()
        {
            // The item has empty text at the origin, so nothing of it is seen. Both of its events
            // are ME_GOTOTITLEPAGE, so whichever event it raises returns to the title page.
            Items = new cMenuItem[1]{
                new cMenuItem("", Vector2.Zero, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, 0)
            };
            sTitleText = "Credits";
            // Centres the title: half of the 1280 width minus half the measured text width. For a
            // title 320 pixels wide, X = 640 - 160 = 480.
            vTitlePosition.X = 1280.0f / 2.0f - Program.game.Font0.MeasureString(sTitleText).X/2.0f;
            vTitlePosition.Y = 72.0f;
        }

        public override void Update(float _fTimeDelta)
        {
            foreach (cMenuItem item in Items)
                item.Update(_fTimeDelta);
        }

        /// <summary>
        /// A single position is reused for every line. X is recomputed for each string because
        /// widths differ, and Y only grows, giving rows at 200, 249, 304, 353, 408, 457, 517 and
        /// 541.
        /// </summary>
        public override void Draw(SpriteBatch _Drawer)
        {
            _Drawer.DrawString(Program.game.Font0, sTitleText, vTitlePosition, Color.White);
            string text = "Game and Audio Design";
            Vector2 pos = Vector2.Zero;
            pos.X = 1280.0f / 2.0f - Program.game.Font3.MeasureString(text).X / 2.0f;
            pos.Y = 200.0f;
            _Drawer.DrawString(Program.game.Font3, text, pos, Color.Yellow);
            text = "Alex Morgan";
            pos.X = 1280.0f / 2.0f - Program.game.Font1.MeasureString(text).X / 2.0f;
            pos.Y += 49.0f;
            _Drawer.DrawString(Program.game.Font1, text, pos, Color.Silver);

            text = "Programming";
            pos.X = 1280.0f / 2.0f - Program.game.Font3.MeasureString(text).X / 2.0f;
            pos.Y += 55.0f;
            _Drawer.DrawString(Program.game.Font3, text, pos, Color.Yellow);
            text = "Sam Carter & Alex Morgan";
            pos.X = 1280.0f / 2.0f - Program.game.Font1.MeasureString(text).X / 2.0f;
            pos.Y += 49.0f;
            _Drawer.DrawString(Program.game.Font1, text, pos, Color.Silver);

            text = "Art";
            pos.X = 1280.0f / 2.0f - Program.game.Font3.MeasureString(text).X / 2.0f;
            pos.Y += 55.0f;
            _Drawer.DrawString(Program.game.Font3, text, pos, Color.Yellow);
            text = "Pixel Bear";
            pos.X = 1280.0f / 2.0f - Program.game.Font1.MeasureString(text).X / 2.0f;
            pos.Y += 49.0f;
            _Drawer.DrawString(Program.game.Font1, text, pos, Color.Silver);

            // This heading is drawn with Font1 rather than Font3, and its names follow only 24
            // pixels below instead of 49.
            text = "Big Thanks To";
            pos.X = 1280.0f / 2.0f - Program.game.Font1.MeasureString(text).X / 2.0f;
            pos.Y += 60.0f;
            _Drawer.DrawString(Program.game.Font1, text, pos, Color.Yellow);
            text = "Tom, Nina, Oscar, Maya, Jules";
            pos.X = 1280.0f / 2.0f - Program.game.Font1.MeasureString(text).X / 2.0f;
            pos.Y += 24.0f;
            _Drawer.DrawString(Program.game.Font1, text, pos, Color.Silver);

            // The help icon and text are drawn only when the inherited help string is non-empty.
            if (sButtonHelp1 != "")
            {
                _Drawer.Draw(ButtonHelp1Sprite, vButtonHelp1SpritePos, Color.White);
                _Drawer.DrawString(Program.game.Font2, sButtonHelp1, vButtonHelp1Pos, Color.White);
            }
        }
    }
}
