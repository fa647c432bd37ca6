/*
 * Runs the game's top level: it sets up a 1280×720 device, then loads fonts, backgrounds and fixed
 * pools of players, AI players, balls, teams and managers, and then moves through GAMESTATE each
 * frame. LoadContent shows the splash in GS_LOADING for three seconds of active updates before the
 * menu takes over. In play, Update steps players, AI players and balls in 50 sub-steps per frame,
 * then runs the managers and ball spawning. Draw layers backdrop, playfield, grid, players, teams,
 * effects, aliens, balls and the in-game menu in one sprite batch, then any purchase error text,
 * then bloom. Other classes reach its public fields through Program.game, and UnloadContent
 * expects Load to have filled every pool.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
namespace Pong
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Back buffer size requested in Initialize; Draw centres error text on 640,360, half of
        /// these.
        /// </summary>
        public const int SCREEN_WIDTH   = 1280;
        public const int SCREEN_HEIGHT  = 720;

        /// <summary>
        /// The playfield band starts 80 pixels down and is 576 tall, so it ends at 656, leaving 64
        /// pixels below it on the 720-high screen.
        /// </summary>
        public const int PLAYFIELD_WIDTH    = 1280;
        public const int PLAYFIELD_HEIGHT   = 576;
        public const int PLAYFIELD_OFFSET_Y = 80;

        /// <summary>
        /// Sizes the Player and AIPlayer pools and matches the four slots of fRumbleTimer;
        /// SetVibration casts indices below it to PlayerIndex.
        /// </summary>
        public const int    MAX_GAMERS              = 4;
        /// <summary>
        /// Each active play frame is split into this many sub-steps: with the fixed 1/60 s delta,
        /// players, AI players and balls each update 50 times by about 0.000333 s.
        /// </summary>
        public const int    NUM_LOGICALS_PER_FRAME  = 50;
    

        /// <summary>
        /// Indices into fAlpha; Draw reads only slot 0 for the backdrop and playfield tint.
        /// </summary>
        public const int    STAGE_1_ALPHA   = 0;
        public const int    STAGE_2_ALPHA   = 1;
        public const int    STAGE_3_ALPHA   = 2;



        /// <summary>
        /// Chooses the branch Update and Draw take; any state other than GS_MENU and GS_LOADING is
        /// updated and drawn as gameplay.
        /// </summary>
        public enum                 GAMESTATE
        {
            GS_MENU,
            GS_SINGLEPLAYER,
            GS_COOPERATIVE,
            GS_MULTIPLAYER,
            GS_TRIALMODE,
            GS_LOADING
        };

        /// <summary>
        /// Values of iDifficulty.
        /// </summary>
        public enum                 LEVEL_DIFFICULTY
        {
            LEVEL_EASY,
            LEVEL_MEDIUM,
            LEVEL_HARD
        };

        /// <summary>
        /// Index into fAlpha that effects fade with: the screen's fade.
        /// </summary>
        public enum                 FADE
        {
            F_WHITE = STAGE_1_ALPHA
        };

        GraphicsDeviceManager       graphics;
        SpriteBatch                 spriteBatch;
        /// <summary>
        /// Five level backdrops filled in Load; Draw picks one by level, and UnloadContent disposes
        /// all five, so the array must hold five textures.
        /// </summary>
        Texture2D[]                 Background;
        public Texture2D            PlayfieldTexture;
        public Texture2D            LogoTexture;
        public Texture2D            TitleTexture;

        /// <summary>
        /// Per-stage alpha values; entry 0 replaces the alpha of the white tint in Draw before it
        /// is scaled, so 1.0 gives a 0.7 backdrop tint and a 0.75 playfield tint.
        /// </summary>
        public float[]              fAlpha    = { 1.0f, 1.0f, 1.0f };

        /// <summary>
        /// Seeded with 0, so the random sequence, and with it the menu's starting card layout,
        /// repeats on each run.
        /// </summary>
        public Random               Rand = new Random( 0 );

        public SpriteFont           Font0;
        public SpriteFont           Font1;
        public SpriteFont           Font2;
        public SpriteFont           Font3;
        /// <summary>
        /// The same four fonts as Font0 to Font3, in that order, for lookup by index.
        /// </summary>
        public SpriteFont[]         Fonts;
        public cPlayer[]            Player = new cPlayer[MAX_GAMERS];
        public cTeam[]              Team   = new cTeam[2];
        /// <summary>
        /// Fixed pool of 20 balls; loops in this class use the literal 20, and each ball is built
        /// with its own index.
        /// </summary>
        public cBall[]              Ball   = new cBall[20];
        public cAIPlayer[]          AIPlayer = new cAIPlayer[MAX_GAMERS];
        public cMenu                Menu;
        public cGameMenu            GameMenu;
        public cGrid                Grid;
        public cEffectManager       EffectManager;
        public cAlienManager        AlienManager;
        public NetworkSession       Session = null;
        public GAMESTATE            GameState = GAMESTATE.GS_MENU;
        private float               fTitleTimer;

        /// <summary>
        /// Seconds of rumble left per controller index; SetVibration sets an entry and
        /// UpdateVibration counts it down and stops the motors when it runs out.
        /// </summary>
        float[]                     fRumbleTimer = { 0f, 0f, 0f, 0f };
        public bool                 bRumble = true;

        BloomComponent              Bloom;


        /// <summary>
        /// Frames left to show the purchase error text; MarketplaceShow sets it to 180 and Draw
        /// counts it down once per call.
        /// </summary>
        int                         iErrorTimer = 0;
        /// <summary>
        /// Picks the message in Draw: 1 means another profile is signed in, 2 means no purchase
        /// privilege, and any other value gives the trial-mode sign-in text.
        /// </summary>
        int                         iErrorType  = 0;

        /// <summary>
        /// 1 is LEVEL_MEDIUM by the enum's order.
        /// </summary>
        public int                  iDifficulty = 1;


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The gamer services component is what lets MarketplaceShow read Gamer.SignedInGamers
            // and open the marketplace through Guide.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The preferred size and shader profiles are applied before base.Initialize, which
            // goes on to call LoadContent, so content loads against the 1280×720 device.
            graphics.PreferredBackBufferWidth   = SCREEN_WIDTH;
            graphics.PreferredBackBufferHeight  = SCREEN_HEIGHT;
            
            graphics.MinimumVertexShaderProfile = ShaderProfile.VS_2_0;
            graphics.MinimumPixelShaderProfile  = ShaderProfile.PS_2_0;

            graphics.ApplyChanges();
            base.Initialize();
        }


        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            string sFilepath = @"backgrounds/backg_splash";


            TitleTexture    = Program.game.Content.Load<Texture2D>(sFilepath);

            // Splash time in seconds; Update subtracts 1/60 per active update, so the splash lasts
            // 180 active updates.
            fTitleTimer     = 3.0f;
            // Set before Load so the menu built inside Load sees GS_LOADING; cMenu's setup then
            // stops any held cue and starts the title music.
            GameState       = GAMESTATE.GS_LOADING;

            //load resources          
            Load();

        }

        /// <summary>
        /// Releases textures and tells each pooled object to unload; every Player, Ball,
        /// EffectManager and AlienManager must already exist, so this relies on Load having
        /// completed.
        /// </summary>
        protected override void UnloadContent()
        {
            TitleTexture.Dispose(); 
            TitleTexture = null;


            // Five matches the size Load gives Background.
            for (int i = 0; i < 5; i++)
            {
                Background[i].Dispose();
                Background[i] = null;
            }

           

            
            for (int i = 0; i < MAX_GAMERS; i++)
            {
                Player[i].Unload();
            }
            for (int i = 0; i < 20; i++)
                Ball[i].Unload();
            EffectManager.Unload();
            AlienManager.Unload();

            if (spriteBatch != null)
            {
                spriteBatch.Dispose();
                spriteBatch = null;
            }
        }
        /// <summary>
        /// True only in GS_MULTIPLAYER; cooperative and single-player return false.
        /// </summary>
        public Boolean IsMultiplayerMode()
        {
            return GameState == GAMESTATE.GS_MULTIPLAYER;
        }
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            float               fTimeDelta;

            // The step is fixed at one sixtieth of a second rather than read from gameTime, so
            // game speed follows the number of updates run.
            fTimeDelta = .016666668f;

            // Audio is pumped before the focus check, so sound keeps updating while the window is
            // inactive.
            Sound.Update();

            // While the game is not active, the menu, the splash timer, play and the rumble timers
            // all stand still.
            if (this.IsActive == false)
            {
                base.Update(gameTime);
                return;
            }

            if (GameState == GAMESTATE.GS_MENU)
            {
                Menu.Update(fTimeDelta);
            }
            else if (GameState == GAMESTATE.GS_LOADING)
            {
                fTitleTimer -= fTimeDelta;
                if (fTitleTimer <= 0.0f)
                    GameState = GAMESTATE.GS_MENU;
            }
            else if (GameState != GAMESTATE.GS_MENU && GameMenu.IsPaused() == false && GameMenu.IsPlaying() == true)
            {
                for (int iLogicalStep = 0; iLogicalStep < NUM_LOGICALS_PER_FRAME; iLogicalStep++)
                {
                    // 1/60 ÷ 50 ≈ 0.000333 s, so each object moves in 50 small increments per
                    // frame instead of one large one.
                    float               fLogicalTime = fTimeDelta / NUM_LOGICALS_PER_FRAME;

                    // Order within a sub-step: all players, then all AI players, then all 20
                    // balls.
                    for (int i = 0; i < MAX_GAMERS; i++)
                    {
                        Player[i].Update( fLogicalTime );
                    }

                    for (int i = 0; i < MAX_GAMERS; i++)
                    {
                       AIPlayer[i].Update( fLogicalTime );
                    }

                    for (int i = 0; i < 20; i++)
                        Ball[i].Update(fLogicalTime);
                }

                // Managers and ball spawning run once per frame with the whole delta, not once per
                // sub-step.
                EffectManager.Update();
                AlienManager.Update();

                cLevel.Spawnball(fTimeDelta);
            }


            // Runs in every state, the menu and the splash included, whenever the game is active,
            // so GameMenu must exist from Load onward.
            GameMenu.Update(fTimeDelta);
            // Rumble timers count down once per active frame in every state.
            UpdateVibration(fTimeDelta);
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            //draw background texture fading out for second half of game
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);


            if (GameState == GAMESTATE.GS_MENU)
            {
                Menu.Draw(spriteBatch); 
            }
            else if (GameState == GAMESTATE.GS_LOADING)
            {
				// The splash is drawn unscaled from the top-left corner.
				spriteBatch.Draw(TitleTexture, Vector2.Zero, Color.White);
            }
            else
            {
                if (GameState != GAMESTATE.GS_MENU)
                {
                    Vector4     vOutColor;

                    // White with its alpha taken from fAlpha[0]; multiplying the whole vector by
                    // 0.7 also scales alpha, giving (0.7, 0.7, 0.7, 0.7) when fAlpha[0] is 1.
                    vOutColor = ColDefs[0].ToVector4();
                    vOutColor.W =  Program.game.fAlpha[0];

                    Color vCol = new Color(vOutColor * 0.7f);
                    // Levels 0–4 use Background[0], 5–9 Background[1], and level 25 wraps back to
                    // 0; the -1 set by InitGlobals gives -1/5 = 0 in integer division, so index 0.
                    spriteBatch.Draw( Background[ ( cLevel.iLevel/5 ) % 5 ], Vector2.Zero, vCol);

                    EffectManager.DrawBGSprites(spriteBatch);

                    vOutColor = ColDefs[0].ToVector4();
                    vOutColor.W =  Program.game.fAlpha[0];


                    // The playfield uses 0.75 of the same tint, so it sits a little brighter than
                    // the backdrop.
                    vCol = new Color(vOutColor * 0.75f);
                    spriteBatch.Draw(PlayfieldTexture, Vector2.Zero, vCol );
                                       

                    // The draw order below sets the layering: grid, players, teams, effects,
                    // aliens, balls, then the in-game menu on top.
                    cGrid.Draw(spriteBatch);
                  
                    for (int i = 0; i < MAX_GAMERS; i++)
                    {
                        Player[i].Draw(spriteBatch);
                    }
                    for (int i = 0; i < 2; i++)
                        Team[i].Draw(spriteBatch);
                    EffectManager.Draw(spriteBatch);
                    AlienManager.Draw(spriteBatch);
                    for (int i = 0; i < 20; i++ )
                        Ball[i].Draw(spriteBatch);
          

                    GameMenu.Draw(spriteBatch);
                }
            }

            //draw any error msgs
            if (iErrorTimer > 0)
            {
                string  sMessage = "";
                switch (iErrorType)
                {
                    case 1:
                        sMessage = "Only The Signed in Profile can Purchase the Game";
                        break;
                    case 2:
                        sMessage = "Signed in Profile does not have Buying Privilages";
                        break;
                    default:
                        sMessage = "Not Available in Trial Mode (Sign in to Purchase)";
                        break;
                }


                Vector2 vPos = Vector2.Zero;
                Vector2 vTextPos = Vector2.Zero;

                // Centres the text horizontally on x 640; y 360 is the top of the text, so it sits
                // just below the screen's middle.
                vPos.X = 640.0f - Font1.MeasureString(sMessage).X / 2.0f;
                vPos.Y = 360.0f;

       
                // Four black copies offset 3 pixels diagonally each way, then the white text drawn
                // on top, give the message a dark outline.
                vTextPos.X = vPos.X + 3.0f;
                vTextPos.Y = vPos.Y + 3.0f;
                spriteBatch.DrawString(Font1, sMessage, vTextPos, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                vTextPos.X = vPos.X + -3.0f;
                vTextPos.Y = vPos.Y + -3.0f;
                spriteBatch.DrawString(Font1, sMessage, vTextPos, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                vTextPos.X = vPos.X + 3.0f;
                vTextPos.Y = vPos.Y + -3.0f;
                spriteBatch.DrawString(Font1, sMessage, vTextPos, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                vTextPos.X = vPos.X + -3.0f;
                vTextPos.Y = vPos.Y + 3.0f;
                spriteBatch.DrawString(Font1, sMessage, vTextPos, Color.Black, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(Font1, sMessage, vPos, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);


                // Counted down per drawn frame, so a timer of 180 shows the message for 180
                // frames.
                iErrorTimer--;
            }




            spriteBatch.End();

            // Bloom is drawn by hand after the sprite batch ends, and not over the splash; Load
            // sets its Visible to false.
            if (GameState != GAMESTATE.GS_LOADING)
            {
                Bloom.Draw(gameTime);
            }
            base.Draw(gameTime);
        }


        //reset all globals
        public void InitGlobals()
        {

            // Level -1 marks no level started; Draw's backdrop index still comes out 0 for it.
            cLevel.iLevel = -1;

            //clear control mappings
            for (int i = 0; i < MAX_GAMERS; i++)
            {
                // -1 means no controller is mapped to that player; SetVibration ignores that
                // index.
                cPlayer.iControllerIndex[i] = -1;
            }

            // The team objects must already exist, which is why Load calls this last, after the
            // pools are built.
            for (int i = 0; i < 2; i++)
                Team[i].InitGlobals();


            // Clears any purchase error still on screen.
            iErrorTimer = 0;
        }




        //have all the balls gone back to their dormant state
        public Boolean AllBallsAreDormant()
        {
            // Dormant means waiting, limbo or inactive; the first ball in any other state makes
            // the answer false and ends the scan, so true needs all 20 dormant.
            Boolean bDormant = true;

            for (int i = 0; i < 20; i++ )
                if (Program.game.Ball[i].State != cBall.BALLSTATE.BS_WAITING && Program.game.Ball[i].State != cBall.BALLSTATE.BS_LIMBO && Program.game.Ball[i].State != cBall.BALLSTATE.BS_INACTIVE)
                {
                    bDormant = false;
                    break;    
                }

            return bDormant;
        }


        /// <summary>
        /// Called once from LoadContent. GameMenu is built before Menu because cMenu's setup reads
        /// GameMenu.MusicCue, and InitGlobals runs last because it calls into the teams.
        /// </summary>
        private void Load()
        {

            // Sound is initialised before any menu code plays music.
            Sound.Initialize();

            // The bloom component is registered, set to preset 0 and initialised here; with
            // Visible false, Draw decides when it is drawn.
            Bloom = new BloomComponent(this);
            Components.Add(Bloom);
            Bloom.Settings = BloomSettings.PresetSettings[0];
            Bloom.Initialize();
            Bloom.Visible = false;

            Font0 = Content.Load<SpriteFont>("Fonts/Dolphins");
            Font1 = Content.Load<SpriteFont>("Fonts/PointedlyMad");
            Font2 = Content.Load<SpriteFont>("Fonts/pointedlymad36");
            Font3 = Content.Load<SpriteFont>("Fonts/Dolphins36");

            Fonts = new SpriteFont[4] { Font0, Font1, Font2, Font3 };

            // Five slots, matching the five disposed in UnloadContent and the modulo in Draw.
            Background = new Texture2D[5];
        


                string sFilepath;

                sFilepath = @"backgrounds/backg_pink";

                Background[0] = Program.game.Content.Load<Texture2D>(sFilepath);

                sFilepath = @"backgrounds/backg_blue";

                Background[1] = Program.game.Content.Load<Texture2D>(sFilepath);

                sFilepath = @"backgrounds/backg_green";
                Background[2] = Program.game.Content.Load<Texture2D>(sFilepath);

                sFilepath = @"backgrounds/backg_orange";
                Background[3] = Program.game.Content.Load<Texture2D>(sFilepath);


                sFilepath = @"backgrounds/backg_green";
                Background[4] = Program.game.Content.Load<Texture2D>(sFilepath);

                sFilepath = @"playfield";
                PlayfieldTexture = Program.game.Content.Load<Texture2D>(sFilepath);

                sFilepath = @"logo";
                LogoTexture = Program.game.Content.Load<Texture2D>(sFilepath);
           

            for (int i = 0; i < MAX_GAMERS; i++)
            {
                Player[i] = new cPlayer();
            }
            // Each ball is built with its index 0–19.
            for (int i = 0; i < 20; i++)
                Ball[i] = new cBall(i);

            for (int i = 0; i < MAX_GAMERS; i++)
            {
                AIPlayer[i] = new cAIPlayer();
            }

            // Teams are built with index 0 and 1.
            for (int i = 0; i < 2; i++)
                Team[i] = new cTeam(i);

            EffectManager = new cEffectManager();
            AlienManager = new cAlienManager();

            GameMenu = new cGameMenu();
            Menu = new cMenu();


            // The grid is static and loads its own content here.
            cGrid.LoadContent();


            InitGlobals();
        }



        /// <summary>
        /// _iIndex is a controller index 0–3, or -1 for an unmapped player, which is ignored;
        /// _fTime is seconds until UpdateVibration turns the motors off. A new call overwrites the
        /// timer and motor speeds, so the last request wins.
        /// </summary>
        public void SetVibration(Int32 _iIndex, float _fTime, float _fLargeMotor, float _fSmallMotor)
        {
            if (bRumble == false || _iIndex == -1)
                return;


            fRumbleTimer[_iIndex] = _fTime;
            GamePad.SetVibration((PlayerIndex)_iIndex, _fLargeMotor, _fSmallMotor);
        }


        private void UpdateVibration(float _fTimeDelta)
        {
            if (bRumble == false)
                return;

            for (Int32 i = 0; i < MAX_GAMERS; i++)
            {
                // Only running timers are touched: a timer of 0.01 minus 1/60 goes to about
                // -0.0067, the motors are stopped once, and later frames skip it because it is no
                // longer positive.
                if (fRumbleTimer[i] > 0)
                {
                    fRumbleTimer[i] -= _fTimeDelta;

                    if (fRumbleTimer[i] <= 0.0f)
                    {
                        GamePad.SetVibration((PlayerIndex)i, 0.0f, 0.0f);
                    }
                }
            }
        }




        /// <summary>
        /// Opens the marketplace for controller _iIndex when that controller's profile is signed in
        /// to Live and may buy content; otherwise it sets a 180-frame error message instead.
        /// </summary>
        public void MarketplaceShow(Int32 _iIndex)
        {
            Microsoft.Xna.Framework.PlayerIndex pi = (Microsoft.Xna.Framework.PlayerIndex)_iIndex;
            Microsoft.Xna.Framework.GamerServices.SignedInGamer      gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[pi];

            // A controller with no profile gives a null gamer here, which is treated like a
            // profile not signed in to Live.
            if ( gamer == null || gamer.IsSignedInToLive == false )
            {
                iErrorTimer = 180;
                // If some other profile is signed in, the message says only the signed-in profile
                // can buy (type 1); with none signed in, it asks to sign in (type 0).
                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers.Count > 0)
                {
                    iErrorType = 1;
                }
                else
                {
                    iErrorType = 0;
                }
            }
            else
            {
                if (gamer.Privileges.AllowPurchaseContent)
                {
                    Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(pi);
                }
                else
                {
                    // Type 2: the profile is signed in but lacks purchase privileges.
                    iErrorType = 2;
                    iErrorTimer = 180;
                }
            }
        }


        /// <summary>
        /// Static initialisers run in text order, so these colours must stay above ColDefs; placed
        /// below it, ColDefs would copy default all-zero colours.
        /// </summary>
        static Color Col_White      = new Color(255,255,255, 255);
        static Color Col_Green      = new Color(0,255,0, 255);
        static Color Col_Red        = new Color(255,0,0, 255);
        static Color Col_Blue       = new Color(40,40,255, 255);
        static Color Col_Yellow     = new Color(0,255,255, 255);
        static Color Col_Black      = new Color(0,0,0, 0  );
        static Color Col_MidGrey    = new Color(128,128,128);

        static Color Col_BGPink     = new Color(244,146,145);
        static Color Col_BGBlue     = new Color(185,181,118);
        static Color Col_BGGreen    = new Color(144,200,113);
        static Color Col_BGOrange   = new Color(224,169,69);
        static Color Col_BGGreen2   = new Color(144,200,113);

        static Color Col_TIGrey1     = new Color(400,400,400);
        static Color Col_TIGrey2     = new Color(255,255,255);
        static Color Col_TIGrey3     = new Color(222,222,222);
        static Color Col_TIGrey4     = new Color(222,222,222);

        /// <summary>
        /// Other code picks colours by position: Draw uses index 0 (white) for tints and cMenu's
        /// iBGColor 6 is Col_MidGrey, so inserting an entry shifts every later index.
        /// </summary>
        public static Color[] ColDefs = { Col_White, Col_Red, Col_Green, Col_Blue, Col_Yellow, Col_Black, Col_MidGrey, Col_BGPink, Col_BGBlue, Col_BGGreen, Col_BGOrange, Col_BGGreen2,
                                            Col_TIGrey1, Col_TIGrey2, Col_TIGrey3, Col_TIGrey4};

    


    }
}
