/*
 * Holds a fixed pool of 100 cEffect slots and a table of 13 effect types, and runs a field of 10
 * background sprites that grow and fade. The constructor loads every effect texture into the
 * static Effects table and builds the slots. Callers start an effect in the first free slot with
 * CreateAndPlaceEffect. Update and Draw then visit every slot each frame. The background sprites
 * keep their state in a static array: UpdateBGSprites advances them and DrawBGSprites renders
 * them, tinted by the current level. Unload releases the effect textures.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Pong {
    public class cEffectManager {
        /// <summary>
        /// Settings for one effect type. The constructor takes, in order: width, height, frame
        /// count, animation speed, draw width, draw height, color index and fade flag. pTexture
        /// starts null and is filled by the cEffectManager constructor.
        /// </summary>
        public struct sEFFECTS {
            public Texture2D pTexture;
            public int iWidth, iHeight, iDrawWidth, iDrawHeight;
            public int iNumFrames, iAnimSpeed;
            public int iColorIndex;
            public bool bFade;
            public sEFFECTS(int _iWidth, int _iHeight, int _iNumFrames, int _iAnimSpeed, int _iDrawWidth, int _iDrawHeight, int _iColorIndex, bool _fade) {
                pTexture = null;
                iWidth = _iWidth;
                iHeight = _iHeight;
                iNumFrames = _iNumFrames;
                iAnimSpeed = _iAnimSpeed;
                iDrawWidth = _iDrawWidth;
                iDrawHeight = _iDrawHeight;
                iColorIndex = _iColorIndex;
                bFade = _fade;
            }
        }
        /// <summary>
        /// State of one background sprite: which of the four loaded images it uses, where it is,
        /// how it moves, and the scale and alpha that UpdateBGSprites changes each frame.
        /// </summary>
        public struct cBGSPRITE {
            public int iWhich;
            public bool bBackFacing;
            public Vector2 vPos, vVel;
            public float fAlpha, fScale, fScaleSpeed;
            public cBGSPRITE(int _which, Vector2 _pos, Vector2 _vel, float _alpha, float _scale, float _scalespeed) {
                iWhich = _which;
                vPos = _pos;
                vVel = _vel;
                fAlpha = _alpha;
                fScale = _scale;
                fScaleSpeed = _scalespeed;
                bBackFacing = false;
            }
        }
        /// <summary>
        /// Each row's position in Effects must match the EFFECTS_ constant with the same number,
        /// because the constructor loads textures and callers pick effects by that index.
        /// </summary>
        static sEFFECTS Effect_00 = new sEFFECTS(48, 48, 10, 4, 48, 48, 0, false);  //explo
        static sEFFECTS Effect_01 = new sEFFECTS(24, 24, 7, 3, 24, 24, 0, false);    //collide
        static sEFFECTS Effect_02 = new sEFFECTS(72, 72, 7, 3, 72, 72, 0, false);  //alien death
        static sEFFECTS Effect_03 = new sEFFECTS(72, 72, 5, 3, 72, 72, 0, false);  //alien death
        static sEFFECTS Effect_04 = new sEFFECTS(32, 32, 8, 3, 32, 32, 0, false);  //brick death
        static sEFFECTS Effect_05 = new sEFFECTS(24, 24, 10, 1, 24, 24, 0, true);   //ball trail        
        static sEFFECTS Effect_06 = new sEFFECTS(71, 100, 8, 2, 144, 200, 0, false); //explosion
        static sEFFECTS Effect_07 = new sEFFECTS(32, 32, 8, 4, 32, 32, 0, false);  //brick death
        static sEFFECTS Effect_08 = new sEFFECTS(32, 32, 8, 4, 32, 32, 0, false);  //brick death
        static sEFFECTS Effect_09 = new sEFFECTS(32, 32, 8, 3, 32, 32, 0, false);  //brick death
        static sEFFECTS Effect_10 = new sEFFECTS(32, 32, 8, 3, 32, 32, 0, false);  //brick death
        static sEFFECTS Effect_11 = new sEFFECTS(32, 32, 8, 3, 32, 32, 0, false);  //brick death
        static sEFFECTS Effect_12 = new sEFFECTS(32, 32, 8, 3, 32, 32, 0, false);  //brick death

        /// <summary>
        /// This table is static, so it is shared by every instance, and the constructor writes the
        /// loaded textures into it.
        /// </summary>
        public static sEFFECTS[] Effects = { Effect_00, Effect_01, Effect_02, Effect_03, Effect_04,
          Effect_05, Effect_06, Effect_07, Effect_08, Effect_09, Effect_10, Effect_11, Effect_12};
        
        /// <summary>
        /// Size of the slot pool. When all 100 slots are active, CreateAndPlaceEffect finds no free
        /// slot and the request is dropped without any error.
        /// </summary>
        public const int MAX_EFFECTS = 100;

        public const int EFFECTS_BALLEXPLOSION = 0;
        public const int EFFECTS_SPARK = 1;
        public const int EFFECTS_ALIENEXPLO01 = 2;
        public const int EFFECTS_ALIENEXPLO02 = 3;
        public const int EFFECTS_BRICKDEATH = 4;
        public const int EFFECTS_BALLTRAIL = 5;
        public const int EFFECTS_EXPLOSION = 6;
        public const int EFFECTS_BRICKDEATH1 = 7;
        public const int EFFECTS_BRICKDEATH2 = 8;
        public const int EFFECTS_BRICKDEATHT = 9;
        public const int EFFECTS_BRICKDEATHB = 10;
        public const int EFFECTS_BRICKDEATHL = 11;
        public const int EFFECTS_BRICKDEATHR = 12;
        public const int EFFECTS_NUM = 13;

        /// <summary>
        /// The effects a ball's elimination creates; cEffect lets them drift down.
        /// </summary>
        public enum EFFECT {
            /// <summary>
            /// These values are EFFECTS_ indices, so casting one to int selects a row of Effects,
            /// here 0 and 6.
            /// </summary>
            ET_BALL_ELIMINATED = EFFECTS_BALLEXPLOSION,
            ET_BALL_ELIMINATED2 = EFFECTS_EXPLOSION
        }

        cEffect[] Effect = new cEffect[MAX_EFFECTS];

        /// <summary>
        /// Each slot receives its own index. Each texture is loaded into the Effects row named by
        /// the matching constant. Only the first four of the ten BGSprImages entries are filled,
        /// which is why image indices come from NextDouble()*4, giving 0 to 3.
        /// </summary>
        public cEffectManager() {
            string sTempString;
            for (int i = 0; i < MAX_EFFECTS; ++i) {
                Effect[i] = new cEffect(i);
            }
            sTempString = "ball_explo";
            Effects[EFFECTS_BALLEXPLOSION].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "spark";
            Effects[EFFECTS_SPARK].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "alien_turkey_death";
            Effects[EFFECTS_ALIENEXPLO01].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "alien_star_death";
            Effects[EFFECTS_ALIENEXPLO02].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "brick_death";
            Effects[EFFECTS_BRICKDEATH].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "ball_trail";
            Effects[EFFECTS_BALLTRAIL].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "explosion";
            Effects[EFFECTS_EXPLOSION].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            //bricks
            sTempString = "bricks/brick_death1";
            Effects[EFFECTS_BRICKDEATH1].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "bricks/brick_death2";
            Effects[EFFECTS_BRICKDEATH2].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "bricks/brick_deatht";
            Effects[EFFECTS_BRICKDEATHT].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "bricks/brick_deathb";
            Effects[EFFECTS_BRICKDEATHB].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "bricks/brick_deathl";
            Effects[EFFECTS_BRICKDEATHL].pTexture = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "bricks/brick_deathr";
            Effects[EFFECTS_BRICKDEATHR].pTexture = Program.game.Content.Load<Texture2D>(sTempString);

            //background sprite
            BGSprImages = new Texture2D[10];
            sTempString = "sprites/bgspr_club";
            BGSprImages[0] = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "sprites/bgspr_diamond";
            BGSprImages[1] = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "sprites/bgspr_spade";
            BGSprImages[2] = Program.game.Content.Load<Texture2D>(sTempString);
            sTempString = "sprites/bgspr_heart";
            BGSprImages[3] = Program.game.Content.Load<Texture2D>(sTempString);
            Vector2 vPos = Vector2.Zero;
            Vector2 vVel = Vector2.Zero;
            for (int i = 0; i < NUMBGSPRITES; ++i) {
                // Starting X falls in [-36, 1244) and Y in [-36, 684). Each sprite starts at scale
                // 0.01 with a growth rate in [0.001, 0.0085).
                vPos.X = (float)(Program.game.Rand.NextDouble() * 1280 - 36);
                vPos.Y = (float)(Program.game.Rand.NextDouble() * 720 - 36);
                vVel.Y = 0;
                BGSprites[i] = new cBGSPRITE((int)(Program.game.Rand.NextDouble() * 4), vPos, vVel, 1.0f, 0.01f, (float)(Program.game.Rand.NextDouble() * 0.0075f + 0.001f));
            }
        }
        
        /// <summary>
        /// Disposes all 13 effect textures and clears them to null. A second call before the
        /// textures are loaded again would call Dispose on null and throw.
        /// </summary>
        public void Unload() {
            for (int i = 0; i < EFFECTS_NUM; ++i) {
                Effects[i].pTexture.Dispose();
                Effects[i].pTexture = null;
            }
        }
        /// <summary>
        /// Every one of the 100 slots gets Update whether or not it is active, and the background
        /// sprites advance after the effects.
        /// </summary>
        public void Update() {
            for (int i = 0; i < MAX_EFFECTS; ++i) {
                Effect[i].Update();
            }
            UpdateBGSprites();
        }
        /// <summary>
        /// Draws only the effect slots. The background sprites need a separate call to
        /// DrawBGSprites.
        /// </summary>
        public void Draw(SpriteBatch _Drawer) {
            for (int i = 0; i < MAX_EFFECTS; ++i) {
                Effect[i].Draw(_Drawer);                
            }

        }
        /// <summary>
        /// Scans the slots by index and starts the effect in the lowest inactive one, with color 0.
        /// The break makes sure one request fills at most one slot.
        /// </summary>
        public void CreateAndPlaceEffect(Vector2 _pos, int _which) {
            for (int i = 0; i < MAX_EFFECTS; ++i) {
                if (Effect[i].bActive == false) {
                    Effect[i].Init(_pos, _which, 0);
                    break;
                }
            }
        }
        /// <summary>
        /// Works like the two-argument overload but passes the caller's color index to Init.
        /// </summary>
        public void CreateAndPlaceEffect(Vector2 _pos, int _which, int _color) {
            for (int i = 0; i < MAX_EFFECTS; ++i) {
                if (Effect[i].bActive == false) {
                    Effect[i].Init(_pos, _which, _color);
                    break;
                }
            }
        }
        /// <summary>
        /// Only clears bActive, so each slot can be reused at once by CreateAndPlaceEffect.
        /// </summary>
        public void StopAllEffects() {
            for (int i = 0; i < MAX_EFFECTS; ++i) {
                Effect[i].bActive = false;
            }

        }

        //background sprites
        Texture2D[] BGSprImages;
        /// <summary>
        /// Static, so the sprite positions are shared by all instances and are overwritten each
        /// time the constructor runs.
        /// </summary>
        static cBGSPRITE[] BGSprites = new cBGSPRITE[NUMBGSPRITES];
        private const int NUMBGSPRITES = 10;

        /// <summary>
        /// Each frame, a sprite moves by its velocity and its scale grows by fScaleSpeed. Its alpha
        /// follows the scale, and it is respawned when the scale reaches 5.
        /// </summary>
        public void UpdateBGSprites() {
            Vector2 vPos = Vector2.Zero;
            Vector2 vVel = Vector2.Zero;
            for (int i = 0; i < NUMBGSPRITES; ++i) {
                vPos = BGSprites[i].vPos;
                vVel = BGSprites[i].vVel;
                vPos += vVel;
                // A sprite that falls below the bottom edge reappears above the top at Y -110. It
                // gets a random X in [0, 1170), a fall speed in [0.5, 3.5) and image 0.
                if (vPos.Y > 720) {
                    vPos.X = (float)(Program.game.Rand.NextDouble() * (1170));
                    vPos.Y = -110;
                    vVel.Y = (float)(Program.game.Rand.NextDouble() * 3 + 0.5);
                    BGSprites[i].iWhich = 0;
                }
                BGSprites[i].vPos = vPos;
                BGSprites[i].fAlpha = 1 - BGSprites[i].vPos.Y / 720;
                BGSprites[i].fScale += BGSprites[i].fScaleSpeed;
                // This replaces the height-based alpha from the line above, so the fade follows
                // growth. For example, scale 0 gives alpha 1, scale 2.5 gives 0.5 and scale 5
                // gives 0.
                BGSprites[i].fAlpha = 1 - BGSprites[i].fScale / 5.0f;
                // When the scale reaches 5, the sprite restarts at scale 0.005 with a new random
                // position and image, so the grow-and-fade cycle repeats. At speed 0.005 a cycle
                // lasts about 1000 updates.
                if (BGSprites[i].fScale >= 5.0f) {
                    BGSprites[i].fScale = 0.005f;
                        BGSprites[i].vPos.X = (float)(Program.game.Rand.NextDouble() * 1280 - 36);
                        BGSprites[i].vPos.Y = (float)(Program.game.Rand.NextDouble() * 720 - 36);
                        BGSprites[i].iWhich = (int)(Program.game.Rand.NextDouble() * 4);
                }
            }
        }
        public void DrawBGSprites(SpriteBatch _Drawer) {
            for (int i = 0; i < NUMBGSPRITES; ++i) {
                Vector4 vTemp;
                // Every fifth level moves to the next of five tints, ColDefs 7 to 11. For example,
                // level 12 gives 12/5 = 2, then 2 % 5 = 2, so index 9. The color is darkened to
                // 65%.
                vTemp = Game1.ColDefs[7 + (cLevel.iLevel / 5) % 5].ToVector4();
                vTemp *= 0.65f;
                // Alpha is the lower of the sprite's own fade and the game's fAlpha[0], so the
                // global fade can only dim the sprites further.
                if (BGSprites[i].fAlpha < Program.game.fAlpha[0])
                    vTemp.W = BGSprites[i].fAlpha;
                else
                    vTemp.W = Program.game.fAlpha[0];
                Color col = new Color(vTemp);
                Rectangle rRect = new Rectangle(0, 0, 110, 110);
                int iScale = (int)(110 * BGSprites[i].fScale);
                // The offset 110 - iScale/2 keeps the square centered on (X+110, Y+110) at any
                // scale. For example, scale 1 gives a 110 px square at X+55, and scale 2 gives a
                // 220 px square at X+0.
                Rectangle rScreen = new Rectangle((int)BGSprites[i].vPos.X + (110 - iScale / 2), (int)BGSprites[i].vPos.Y + (110 - iScale / 2), iScale, iScale);
                _Drawer.Draw(BGSprImages[BGSprites[i].iWhich], rScreen, rRect, col);
            }
            
        }
    }
}
