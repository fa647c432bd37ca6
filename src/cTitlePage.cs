/*
 * Draws the title menu with five entries and shows "Trial Mode" on the first entry while the game
 * runs as a trial. Above the menu, a logo is drawn centered near (620, 160). Its scale grows
 * slowly and shrinks quickly, and each time it reaches its smallest size it picks a new random
 * tint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Pong {
    public class cTitlePage : cMenuScreen {
        const int xpos = 620, ypos = 270;
        float fScale = 1.0f;
        bool bScaleDir;
        int iColor=0;
        public cTitlePage() {

            cMenuItem[] items = new cMenuItem[]
            {
                new cMenuItem("Arcade Mode",  new Vector2(Game1.SCREEN_WIDTH/2,340), cMenuItem.MENUEVENT.ME_STARTSINGLEPLAYERGAME,cMenuItem.MENUEVENT.ME_NONE, 0),
                new cMenuItem("Multiplayer",  new Vector2(Game1.SCREEN_WIDTH/2,400), cMenuItem.MENUEVENT.ME_GOTOMULTIPLAYERPAGE,cMenuItem.MENUEVENT.ME_NONE, 0),
                new cMenuItem("Options",  new Vector2(Game1.SCREEN_WIDTH/2,460), cMenuItem.MENUEVENT.ME_GOTOOPTIONSPAGE,cMenuItem.MENUEVENT.ME_NONE, 0),
                new cMenuItem("Credits",  new Vector2(Game1.SCREEN_WIDTH/2,530), cMenuItem.MENUEVENT.ME_GOTOCREDITSPAGE,cMenuItem.MENUEVENT.ME_NONE, 0),
                new cMenuItem("Quit",  new Vector2(Game1.SCREEN_WIDTH/2,590), cMenuItem.MENUEVENT.ME_QUIT2XNA,cMenuItem.MENUEVENT.ME_NONE, 0),
               

            };
            this.Items = items;
            sTitleText = " ";
        }
        public override void Initalize() {

            // Cleared after the base call, so any value the base leaves in the first help label is
            // replaced.
            base.Initalize();
            sButtonHelp1 = "";
        }
        public override void Update(float _fTimeDelta) {
            base.Update(_fTimeDelta);

            if (Guide.IsTrialMode == true) {               
                Items[0].Text="Trial Mode";
                Items[1].Text = "Multiplayer";
            }
            else {
                Items[0].Text = "Arcade Mode";
                Items[1].Text = "Multiplayer";
            }
            // Grows 0.001 per update up to 1.6, which takes about 500 updates from 1.1, then
            // shrinks 0.04 per update, about 13 updates. Starting at 1.0 and shrinking, the first
            // update drops below 1.1 and turns growth on.
            if (bScaleDir)
            {
                fScale += 0.001f;
                if (fScale > 1.6f)
                    bScaleDir = false;
            }
            else
            {
                fScale -= 0.04f;
                if (fScale < 1.1f)
                {
                    bScaleDir = true;
                    // Picks 0 to 3, so the logo tint is one of ColDefs 12 to 15.
                    iColor = (int)(Program.game.Rand.NextDouble() * 4);
                }
            }

        }
        public override void Draw(SpriteBatch _Drawer) {
            base.Draw(_Drawer);
            Vector4 vTemp;
            Color col;

            vTemp = Game1.ColDefs[iColor + 12].ToVector4();
            col = new Color(vTemp);
            Rectangle rSrc = new Rectangle(0, 0, 360, 180);
            // Keeps the logo centered at (620, 160) at any scale. For example, scale 1.5 gives a
            // 540 by 270 rectangle at (350, 25).
            Rectangle rRect = new Rectangle(260 + (360 - (int)(360 * fScale) / 2), 70 + (90 - (int)(180 * fScale) / 2), (int)(360 * fScale), (int)(180 * fScale));
            _Drawer.Draw(Program.game.LogoTexture, rRect, rSrc, col);
        }
    }
}
