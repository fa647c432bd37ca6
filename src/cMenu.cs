/*
 * Runs the front-end menu: it owns the pages in Screens, forwards Update and Draw to the page at
 * iCurrentScreen, and paints a per-page backdrop with falling, flipping title cards behind it.
 * Building a cMenu loads its textures, creates the eight pages and scatters the ten cards using
 * Program.game.Rand. It then calls Initalize, which returns to the title page, re-initialises each
 * page and starts the title music through Program.game.GameMenu. The paused page skips the
 * backdrop and cards so the game drawn underneath stays visible. Pages change through
 * SwitchScreen, or back to the title through Initalize.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace Pong
{
    public class cMenu
    {
        /// <summary>
        /// Value type: UpdateCards changes TitleCards[i] fields in place through the array, and for
        /// the position it copies vPos to a local, moves it, then stores it back.
        /// </summary>
        public struct card
        {
            /// <summary>
            /// 0 selects the card back and 1 to 4 the faces; when bBackFacing is set, DrawCards
            /// uses the back instead.
            /// </summary>
            public int iWhichCard;
            public bool bBackFacing;
            public Vector2 vPos;
            public Vector2 vVel;
            public float fAlpha;
            public float fScale;
            /// <summary>
            /// Amount fScale drops per update; its sign flips at each end of the squash.
            /// </summary>
            public float fScaleSpeed;

            //====================================================================================================
            public card( int _whichcard, Vector2 _pos, Vector2 _vel, float _alpha, float _scale, float _scalespeed  )
            {
                this.iWhichCard = _whichcard;
                this.vPos = _pos;
                this.vVel = _vel;
                this.fAlpha = _alpha;
                this.fScale = _scale;
                this.fScaleSpeed = _scalespeed;
                this.bBackFacing = false;
            }
        };

        /// <summary>
        /// Sizes both TitleCards and the TitleCard texture array, though only texture slots 0–4 are
        /// loaded and picked.
        /// </summary>
        private const int NUMTITLECARDS = 10;

        /// <summary>
        /// Static, so every cMenu shares one set of cards, and a newly built menu re-seeds them.
        /// </summary>
        static card[] TitleCards = new card[ NUMTITLECARDS ];

        /// <summary>
        /// Index of each page in Screens, in its order.
        /// </summary>
        public enum SCREENS
        {
            /// <summary>
            /// Must stay in the same order as the Screens array and MenuBackdropArray: S_START is
            /// the cMultiplayerPage, S_COOPERATIVE the cJoinCooperativePage and S_MULTIPLAYER the
            /// cJoinMultiplayerPage.
            /// </summary>
            S_TITLE,
            S_PAUSED,
            S_CREDITS,
            S_START,
            S_COOPERATIVE,
            S_MULTIPLAYER,
            S_OPTIONS,
            S_MULTOPTIONS
        }

        public cMenuScreen[] Screens;

        /// <summary>
        /// Index into Screens of the page that gets Update and Draw; set only by Initalize and
        /// SwitchScreen.
        /// </summary>
        private int iCurrentScreen;

        private Texture2D[] Background = new Texture2D[ 3 ];

        private Texture2D[] TitleCard = new Texture2D[ NUMTITLECARDS ];

        /// <summary>
        /// Index into Game1.ColDefs for the backdrop tint; 6 is mid grey (128,128,128), which draws
        /// the backdrop at about half brightness.
        /// </summary>
        public int iBGColor = 6;






        //====================================================================================================
        //====================================================================================================
        private static int[] MenuBackdropArray = { 0, //<- title
                           0, //<- pause
                           1, //<- credits
                           2, //<- multi
                           0, //<- jcoop
                           2, //<- jmulti
                           0, //<- options
                           2 }; //<- multi options


        /// <summary>
        /// Needs Program.game's Content, Rand and GameMenu ready, since Initalize at the end reads
        /// GameMenu.MusicCue.
        /// </summary>
        public cMenu()
        {
            // Our screens
            Background[ 0 ] = Program.game.Content.Load<Texture2D>( "backgrounds/spirals_brown" );
            Background[ 1 ] = Program.game.Content.Load<Texture2D>( "backgrounds/spirals_blue" );
            Background[ 2 ] = Program.game.Content.Load<Texture2D>( "backgrounds/spirals_border" );

            // Slot 0 is the back; faces go in 1–4, the range both card pickers produce.
            TitleCard[ 0 ] = Program.game.Content.Load<Texture2D>( "cardback" );
            TitleCard[ 1 ] = Program.game.Content.Load<Texture2D>( "card0" );
            TitleCard[ 2 ] = Program.game.Content.Load<Texture2D>( "card1" );
            TitleCard[ 3 ] = Program.game.Content.Load<Texture2D>( "card2" );
            TitleCard[ 4 ] = Program.game.Content.Load<Texture2D>( "card3" );


            // Setup our menu screens
            // Screen classes
            cTitlePage TitleScreen = new cTitlePage();
            cPausePage PauseScreen = new cPausePage();
            cCreditsPage CreditsScreen = new cCreditsPage();
            cMultiplayerPage MultiScreen = new cMultiplayerPage();
            cJoinCooperativePage CJoinScreen = new cJoinCooperativePage();
            cJoinMultiplayerPage MJoinScreen = new cJoinMultiplayerPage();
            cOptionsPage OptionsScreen = new cOptionsPage();
            cMultiplayerOptionsPage MOptScreen = new cMultiplayerOptionsPage();


            // Screen Array - the index is the screen number used by SwitchScreen
            Screens = new cMenuScreen[] { TitleScreen, PauseScreen, CreditsScreen, MultiScreen, CJoinScreen, MJoinScreen, OptionsScreen, MOptScreen };




            // Setup our title cards
            Vector2 vPosition = Vector2.Zero;
            Vector2 vVelocity = Vector2.Zero;
            for ( int i = 0; i < NUMTITLECARDS; i++ )
            {
                // X falls in [-72, 1208) and every card starts at y -72; the X velocity stays 0,
                // so cards only fall, at 0.5 to 3.5 pixels per update.
                vPosition.X = (float)( Program.game.Rand.NextDouble() * 1280 - 72 );
                vPosition.Y = -72;

                vVelocity.Y = (float)( Program.game.Rand.NextDouble() * 3.0f + 0.5f );

                // (int)(NextDouble × 3.999) + 1 yields 1 to 4, a face texture; the scale speed is
                // 0.002 to 0.042 per update.
                TitleCards[ i ] = new card( (int)( Program.game.Rand.NextDouble() * 3.999f ) + 1,
                    vPosition,
                    vVelocity,
                    1.0f, 1.0f,
                    (float)( Program.game.Rand.NextDouble() * 0.04f + 0.002f ) );
            }





            // End
            Initalize();
        }



        //====================================================================================================
        //====================================================================================================
        public void Initalize()
        {
            // Always returns to the title page and re-initialises every page, not only the title.
            iCurrentScreen = (int)SCREENS.S_TITLE;
            foreach ( cMenuScreen Screen in Screens )
            {
                Screen.Initalize();
            }

            // Play our game:
            if ( Program.game.GameState == Game1.GAMESTATE.GS_MENU )
            {
                // In the menu, title music starts only when no cue is held, so a cue already
                // playing carries on.
                if ( Program.game.GameMenu.MusicCue == null )
                {
                    Program.game.GameMenu.MusicCue = Sound.Play( Sounds.MUSIC_TITLE );
                }
            }
            else
            {
                // Outside the menu, e.g. in GS_LOADING while Game1 builds this menu, any held cue
                // is stopped at once and the title music starts over.
                if ( Program.game.GameMenu.MusicCue != null )
                {
                    Program.game.GameMenu.MusicCue.Stop( AudioStopOptions.Immediate );
                }

                Program.game.GameMenu.MusicCue = Sound.Play( Sounds.MUSIC_TITLE );
            }
        }
        //====================================================================================================

        //====================================================================================================
        public void Update( float _fTimeDelta )
        {
            // The page gets the frame delta, but the cards move a fixed amount per call regardless
            // of it.
            Screens[ iCurrentScreen ].Update( _fTimeDelta );

            if ( iCurrentScreen != (int)SCREENS.S_PAUSED ) // Pause screen is drawn over the game
            {
                UpdateCards();
            }
        }
        //====================================================================================================
        public void Draw( SpriteBatch _Drawer )
        {
            // Draw our background:
            Vector4 vColor = Game1.ColDefs[iBGColor].ToVector4();
            // With iBGColor 6 the tint is about (0.5, 0.5, 0.5, 1), i.e. 128/255 per channel.
            Color BGColor = new Color( vColor );

            // Don't draw it if we are ingame....
            if ( iCurrentScreen != (int)SCREENS.S_PAUSED )
            {
                // The backdrop comes from MenuBackdropArray by page index: credits (2) uses
                // spirals_blue, the start page (3) spirals_border.
                _Drawer.Draw( Background[ MenuBackdropArray[ iCurrentScreen ] ], Vector2.Zero, BGColor );
            }


            // Draw title cards
            if ( iCurrentScreen != (int)SCREENS.S_PAUSED )
            {
                // Cards go over the backdrop and under the page, so page content stays on top.
                DrawCards( _Drawer );
            }


            // Draw our current screen
            Screens[ iCurrentScreen ].Draw( _Drawer );
        }
        //====================================================================================================

        //====================================================================================================
        public void Unload()
        {
            for ( int i = 0; i < Screens.Length; i++ )
            {
                Screens[ i ].Unload();
            }

            // The three backdrops are let go, not disposed: the content manager owns them and
            // hands the same ones to the next menu built. The card textures are kept.
            for ( int i = 0; i < 3; i++ )
            {
                Background[ i ] = null;
            }
        }
        //====================================================================================================






        //====================================================================================================
        // Function SwitchScreen
        //====================================================================================================
        public void SwitchScreen( int _iNextScreen )
        {
            // _iNextScreen should be a SCREENS value cast to int; anything outside 0–7 throws on
            // the array access. The target page is re-initialised on every switch, so going back
            // to a page resets it.
            iCurrentScreen = _iNextScreen;
            Screens[ iCurrentScreen ].Initalize();
        }
        //====================================================================================================




        //====================================================================================================
        //
        //====================================================================================================
        public void UpdateCards()
        {
            Vector2 vPosition = Vector2.Zero;
            Vector2 vVelocity = Vector2.Zero;


            // Update our title cards:
            for ( int i = 0; i < NUMTITLECARDS; i++ )
            {
                vPosition = TitleCards[ i ].vPos;
                vVelocity = TitleCards[ i ].vVel;


                // Update our movement
                vPosition += vVelocity;

                // Once a card's top passes the screen bottom at 720 it respawns above the top with
                // a new X in [0, 1200), speed 0.5 to 3.5 and a face 1–4; NextDouble is below 1, so
                // × 4.0 still stays within 1–4.
                if ( vPosition.Y > 720 )
                {
                    vPosition.X = (float)( Program.game.Rand.NextDouble() * ( 1280 - 80 ) ); // magic numbers for the card size
                    vPosition.Y = -120; // Magic number, the height off-screen that the center of the textures are when completely off the top
                    vVelocity.Y = (float)( Program.game.Rand.NextDouble() * 3.0f + 0.5f );

                    TitleCards[ i ].iWhichCard = (int)( Program.game.Rand.NextDouble() * 4.0f ) + 1;
                }

                // The stored position drives the alpha below: 1 − y/720 gives 1 at y 0, 0.5 at y
                // 360 and 0 at the bottom, and above the top, e.g. y -120, it exceeds 1.
                TitleCards[ i ].vPos = vPosition;

                // Update our alpha
                TitleCards[ i ].fAlpha = 1.0f - (float)( TitleCards[ i ].vPos.Y / 720.0f );

                // Update our scale changing
                TitleCards[ i ].fScale -= TitleCards[ i ].fScaleSpeed;
                // At 0 or below the scale is held at 0.01, the speed turns negative so the scale
                // grows again, and the face toggles. With speed 0.02 the card takes about 50
                // updates to close and 50 to reopen, which looks like a flip.
                if ( TitleCards[ i ].fScale <= 0.0f )
                {
                    TitleCards[ i ].fScale = 0.01f; ;
                    TitleCards[ i ].fScaleSpeed *= -1.0f;

                    // Handle flip flop of card side
                    if ( TitleCards[ i ].bBackFacing == false )
                    {
                        TitleCards[ i ].bBackFacing = true;
                    }
                    else
                    {
                        TitleCards[ i ].bBackFacing = false;
                    }
                }

                // At full width the scale clamps to 1 and the speed turns positive again, so the
                // card starts narrowing.
                if ( TitleCards[ i ].fScale >= 1.0f )
                {
                    TitleCards[ i ].fScale = 1.0f;

                    TitleCards[ i ].fScaleSpeed *= -1.0f;
                }
            }
        }
        //====================================================================================================





        //====================================================================================================
        // Function DrawCards
        //====================================================================================================
        public void DrawCards( SpriteBatch _Drawer )
        {
            // Update our title cards:
            for ( int i = 0; i < NUMTITLECARDS; i++ )
            {
                // Color - also the alpha value
                Vector4 vColor = Game1.ColDefs[0].ToVector4();
                // White, with the card's fading alpha.
                vColor.W = TitleCards[ i ].fAlpha;
                Color CardColor = new Color( vColor );

                // Source rectangle, cards are all the same size
                Rectangle SourceRect = new Rectangle( 0, 0, 80, 120 ); // Magic Numbers - Card Size

                // Destination Rectangle - CENTERED TOP TO BOTTOM
                int iResizeW = (int)( 80.0f * TitleCards[ i ].fScale ); // Magic number - card size
                // A card is centred 40 pixels, half its width, right of vPos.X.
                Rectangle DestRect = new Rectangle( (int)( TitleCards[ i ].vPos.X ) + ( 40 - iResizeW / 2 ),
                                                    (int)( TitleCards[ i ].vPos.Y ),
                                                    iResizeW,
                                                    120 ); // Magic Number - Card Height

                // Draw!
                // Specific cards are backfacing
                if ( TitleCards[ i ].bBackFacing == false )
                {
                    // Only the width scales and the height stays 120: scale 0.5 gives width 40 and
                    // an X offset of 40 − 20 = 20, keeping the card's centre fixed while it
                    // narrows.
                    _Drawer.Draw( TitleCard[ TitleCards[ i ].iWhichCard ], DestRect, SourceRect, CardColor );
                }
                else // They are all this card
                {
                    // Every back shares texture 0, so a flipped card shows the back whatever
                    // iWhichCard holds.
                    _Drawer.Draw( TitleCard[ 0 ], DestRect, SourceRect, CardColor ); // Card back index at 0
                }

            }
        }
        //====================================================================================================
    }
}
