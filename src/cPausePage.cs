using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pong
{
    /// <summary>
    /// Menu page shown while the game is paused; the menu draws the game state underneath it.
    /// </summary>
    public class cPausePage : cMenuScreen
    {
        public cPausePage()
        {
            // Create our menu items
            // Title Card
            cMenuItem PauseResume = new cMenuItem( "Resume game", new Vector2( 640, 410 ), cMenuItem.MENUEVENT.ME_RESUMEGAME, cMenuItem.MENUEVENT.ME_NONE, 0 );
            // Both items have no alternate event, so the back action on this page does nothing
            // extra.
            cMenuItem PauseMain = new cMenuItem( "Exit game", new Vector2( 640, 490 ), cMenuItem.MENUEVENT.ME_GOTOTITLEPAGE, cMenuItem.MENUEVENT.ME_NONE, 0 );
            //
            Items = new cMenuItem[] { PauseResume, PauseMain };

            // Set our title text
            sTitleText = "Paused";
            // Get our width and offsets from the Font for our title:
            vTitlePosition.X = 640.0f - Program.game.Font0.MeasureString( sTitleText ).X / 2.0f;
            // Title is centred horizontally on a 1280-wide screen using the measured text width.
            vTitlePosition.Y = 194;


            // NOTE: This Page is weird. It actually doesn't draw it's own stuffs. It's drawn over
            //       when / if the cMenu actually draws the game state.
        }


        //====================================================================================================
        //====================================================================================================
        //====================================================================================================
        public override void Initalize()
        {
            // Set our initial index also (do the base class first)
            base.Initalize();

            // NOTE: This Page is weird. It actually doesn't draw it's own stuffs. It's drawn over
            //       when / if the cMenu actually draws the game state.
            sButtonHelp1 = "";
        }
        //====================================================================================================

    }
}
