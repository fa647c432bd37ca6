/*
 * Plays one animated sprite effect at a fixed screen position. Its frame count, speed, texture and
 * sizes come from the shared cEffectManager.Effects table, indexed by the effect id set in Init.
 * Update advances frames until the last one and then deactivates the effect. Draw picks the
 * current frame from a horizontal strip and tints it, optionally fading it out as frames run out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Pong;

namespace Pong
{
    public class cEffect
    {
        private int iIndex;
        private int iColor;
        private Vector2 vPosition;
        private int iCurTime;
        private int iCurFrame;
        private int iEffectID;

        public bool bActive;

        /// <summary>
        /// The stored index is not read by any of the methods here.
        /// </summary>
        public cEffect(int _index)
        {
            iIndex = _index;
        }

        public void Unload()
        {

        }

        public void Init(Vector2 _pos, int _which, int _color)
        {
            vPosition = _pos;
            bActive = true;
            iCurFrame = 0;
            iCurTime = 0;
            iEffectID = _which;

            // A colour of 0 means the effect's default colour index is used instead.
            if (_color == 0)
                iColor = cEffectManager.Effects[iEffectID].iColorIndex;
            else
                iColor = _color;
        }

        public void Update()
        {
            if (bActive == false)
                return;

            // These two effects also drift down the screen by a fixed amount on each Update.
            if (iEffectID == (int)cEffectManager.EFFECT.ET_BALL_ELIMINATED)
            {
                vPosition.Y += 0.4f;
            }

            if (iEffectID == (int)cEffectManager.EFFECT.ET_BALL_ELIMINATED2)
            {
                vPosition.Y += 0.6f;
            }

            // Compares the frame bucket before and after incrementing the time, so a frame
            // advances each time iCurTime reaches a multiple of iAnimSpeed. With iAnimSpeed 4 that
            // happens at ticks 4, 8 and so on. The effect ends when the frame index reaches
            // iNumFrames.
            if (iCurTime / cEffectManager.Effects[iEffectID].iAnimSpeed != ++iCurTime / cEffectManager.Effects[iEffectID].iAnimSpeed)
            {
                iCurFrame++;
                if (iCurFrame >= cEffectManager.Effects[iEffectID].iNumFrames)
                    bActive = false;
            }
        }

        public void Draw(SpriteBatch _Drawer)
        {
            if (bActive == false)
                return;

            Rectangle DrawRec = new Rectangle((int)vPosition.X, (int)vPosition.Y, cEffectManager.Effects[iEffectID].iDrawWidth, cEffectManager.Effects[iEffectID].iDrawHeight);
            // Frames sit side by side in the texture, so frame 3 starts at x = 3 * iWidth. The
            // destination rectangle uses separate draw sizes, which can scale the frame.
            Rectangle SrcRec = new Rectangle((iCurFrame) * cEffectManager.Effects[iEffectID].iWidth, 0, cEffectManager.Effects[iEffectID].iWidth, cEffectManager.Effects[iEffectID].iHeight);

            Vector4 FadeColor = Game1.ColDefs[iColor].ToVector4();
            // Alpha follows the global white fade value.
            FadeColor.W = Program.game.fAlpha[(int)Game1.FADE.F_WHITE];

            if (cEffectManager.Effects[iEffectID].bFade)
            {
                // The fraction of frames left caps the alpha. The *255 and /255 cancel out. For
                // example, 8 frames at frame 6 gives 0.25.
                float fTemp = 255 * ((cEffectManager.Effects[iEffectID].iNumFrames - iCurFrame) / (float)cEffectManager.Effects[iEffectID].iNumFrames);
                fTemp /= 255;
                if (FadeColor.W > fTemp)
                    FadeColor.W = fTemp;
            }

            Color C = new Color(FadeColor);

            _Drawer.Draw(cEffectManager.Effects[iEffectID].pTexture, DrawRec, SrcRec, C);
        }
    }
}
