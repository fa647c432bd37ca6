/*
 * Presents the multiplayer setup menu, a list of five options whose values are changed with left
 * and right input. Initalize resets every value and its label to defaults. Each Update polls four
 * gamepads plus two keyboard layouts, arrow keys for index 0 and WASD for index 1, reacting only
 * to presses that are new since the previous frame. Up and down move the selection with
 * wraparound, and left and right step the selected value with wraparound. After each step a helper
 * rewrites that item's label from the public field holding the chosen value.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{
    public class cMultiplayerOptionsPage : cMenuScreen
    {
        #region ENUMS
        public enum TEAM_LAYOUT
        {
            TL_DEFENSIVE,
            TL_OFFENSIVE
        }

        public enum AI_DIFFICULTY
        {
            AD_EASY,
            AD_MEDIUM,
            AD_HARD
        }

        public enum YES_NO
        {
            YN_YES,
            YN_NO
        }

        public enum BATTYPES
        {
            BT_NORMAL,
            BT_CURVED,
            BT_RHOMBUS,
            BT_TRIANGLE
        }
        #endregion

        #region DATA

        /// <summary>
        /// These indices name positions in Items and must stay in the same order as the array built
        /// in the constructor, because Update switches on iCurrentSelection against them.
        /// </summary>
        const int AI = 0;
        const int SC = 1;
        const int BS = 2;
        const int MB = 3;
        const int AL = 4;

        public TEAM_LAYOUT eTeamLayout;
        public AI_DIFFICULTY eAIDifficulty;
        public int iWinScore;
        public YES_NO eMultiball;
        public YES_NO eAliens;
        public BATTYPES eBatTypes;
        #endregion

        #region METHODS
        public cMultiplayerOptionsPage()
        {
            // Every option raises the same two events, start the multiplayer game or go to the
            // join-multiplayer page, so the values are only edited here.
            Items = new cMenuItem[5]
            { new cMenuItem("AI Difficulty", new Vector2(620.0f,290.0f), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2),
              new cMenuItem("Win Score", new Vector2(620.0f, 340.0f), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2),
              new cMenuItem("Bat Shape", new Vector2(620.0f, 390.0f), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2),
              new cMenuItem("Multiball", new Vector2(620.0f, 440.0f), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2),
              new cMenuItem("Aliens", new Vector2(620.0f, 490.0f), cMenuItem.MENUEVENT.ME_STARTMULTIPLAYERGAME, cMenuItem.MENUEVENT.ME_GOTOJOINMULTIPLAYERPAGE, 2)
            };
            sTitleText = "Multiplayer Options";
            vTitlePosition.X = 1280.0f / 2.0f - Program.game.Font0.MeasureString(sTitleText).X / 2.0f;
            vTitlePosition.Y = 72.0f;
        }

        /// <summary>
        /// The base is initialised first, and then the fourth help prompt is set. Defaults are
        /// applied on every call, so choices from an earlier visit are discarded. The label strings
        /// match the ones the change helpers write.
        /// </summary>
        public override void Initalize()
        {
            base.Initalize();
            sButtonHelp4 = "Change Value";

            eAIDifficulty = AI_DIFFICULTY.AD_EASY;
            Items[0].Text = "AI Difficulty  Easy";

            // Win score stays in the range 1 to 10, which the wraparound in Update enforces.
            iWinScore = 1;
            Items[1].Text = "Win Score      " + iWinScore;

            eBatTypes = BATTYPES.BT_NORMAL;
            Items[2].Text = "Bat Shape      Normal";

            eMultiball = YES_NO.YN_YES;
            Items[3].Text = "Multiball      Yes";

            eAliens = YES_NO.YN_YES;
            Items[4].Text = "Aliens         Yes";
        }

        public override void Update(float _fTimeDelta)
        {
            // Each of the four player indices is handled in turn and independently. OldInput and
            // OldInput2 keep a separate previous snapshot per index, so if two players both press
            // down in the same frame, the selection moves twice.
            for (int i = 0; i < 4; ++i)
            {
                GamePadState currentGamePadState = GamePad.GetState((PlayerIndex)i);
                KeyboardState currentKeyboardState = Keyboard.GetState();
                // The selection is captured per index so the select, deselect and sound step runs
                // for each index that moved it.
                int iOldSelection = iCurrentSelection;

                // Navigate down
                bool bDOWN = false;
                bool bUP = false;
                if (i == 0)
                {
                    if (currentKeyboardState.IsKeyDown(Keys.Down) && OldInput2[i].IsKeyUp(Keys.Down))
                        bDOWN = true;
                    if (currentKeyboardState.IsKeyDown(Keys.Up) && OldInput2[i].IsKeyUp(Keys.Up))
                        bUP = true;
                }
                else if (i == 1)
                {
                    if (currentKeyboardState.IsKeyDown(Keys.S) && OldInput2[i].IsKeyUp(Keys.S))
                        bDOWN = true;
                    if (currentKeyboardState.IsKeyDown(Keys.W) && OldInput2[i].IsKeyUp(Keys.W))
                        bUP = true;
                }


                // A move counts only on a new press: the D-pad was not pressed last frame, or the
                // stick was near rest (|Y| < 0.001) last frame and now points down. In XNA,
                // negative Y means down. Holding the stick therefore steps only once.
                if (currentGamePadState.DPad.Down == ButtonState.Pressed && OldInput[i].DPad.Down != ButtonState.Pressed
                    || (currentGamePadState.ThumbSticks.Left.Y < 0 && Math.Abs(OldInput[i].ThumbSticks.Left.Y) < 0.001f)
                    || bDOWN)
                {
                    ++iCurrentSelection;

                    // Wraps to the top: with five items, moving down from index 4 goes to 0.
                    if (iCurrentSelection >= Items.Length)
                        iCurrentSelection = 0;
                }
                // Navigate up
                else if (currentGamePadState.DPad.Up == ButtonState.Pressed && OldInput[i].DPad.Up != ButtonState.Pressed
                    || (currentGamePadState.ThumbSticks.Left.Y > 0 && Math.Abs(OldInput[i].ThumbSticks.Left.Y) < 0.001f)
                    || bUP)
                {
                    --iCurrentSelection;
                    // Wraps to the bottom: moving up from 0 goes to 4.
                    if (iCurrentSelection < 0)
                        iCurrentSelection = Items.Length - 1;
                }
                // The cue plays only when the index actually changed, after the old item is
                // deselected and the new one selected.
                if (iCurrentSelection != iOldSelection)
                {
                    Items[iOldSelection].Deselect();
                    Items[iCurrentSelection].Select();
                    Sound.PlayCue(Sounds.BALLHITEDGES);
                }


                bool bLEFT = false;
                bool bRIGHT = false;
                if (i == 0)
                {
                    if (currentKeyboardState.IsKeyDown(Keys.Right) && OldInput2[i].IsKeyUp(Keys.Right))
                        bRIGHT = true;
                    if (currentKeyboardState.IsKeyDown(Keys.Left) && OldInput2[i].IsKeyUp(Keys.Left))
                        bLEFT = true;
                }
                else if (i == 1)
                {
                    if (currentKeyboardState.IsKeyDown(Keys.D) && OldInput2[i].IsKeyUp(Keys.D))
                        bRIGHT = true;
                    if (currentKeyboardState.IsKeyDown(Keys.A) && OldInput2[i].IsKeyUp(Keys.A))
                        bLEFT = true;
                }

                // This check is separate from the navigation above, so one pad can move the
                // selection and change a value in the same frame. The change then applies to the
                // newly selected option.
                if (currentGamePadState.DPad.Left == ButtonState.Pressed && OldInput[i].DPad.Left != ButtonState.Pressed
                    || (currentGamePadState.ThumbSticks.Left.X < 0 && Math.Abs(OldInput[i].ThumbSticks.Left.X) < 0.001f)
                    || bLEFT)
                {
                    switch (iCurrentSelection)
                    {
                        case AI:
                            // Decrementing past the first enum member gives -1 when cast, which
                            // wraps to the last member. For example, Easy (0) becomes -1, which
                            // becomes Hard.
                            eAIDifficulty--;
                            if ((int)eAIDifficulty < 0)
                                eAIDifficulty = AI_DIFFICULTY.AD_HARD;

                            AIDifficultyChange();
                            break;
                        case SC:
                            // Decreasing from 1 gives 0, which wraps to 10.
                            iWinScore--;
                            if (iWinScore < 1)
                                iWinScore = 10;

                            WinScoreChange();
                            break;
                        case BS:
                            eBatTypes--;
                            if ((int)eBatTypes < 0)
                                eBatTypes = BATTYPES.BT_TRIANGLE;

                            BatTypesChange();
                            break;
                        case MB:
                            // YES_NO has two members, Yes = 0 and No = 1, so stepping in either
                            // direction simply flips the value.
                            eMultiball--;
                            if ((int)eMultiball < 0)
                                eMultiball = YES_NO.YN_NO;

                            MultiballChange();
                            break;
                        case AL:
                            eAliens--;
                            if ((int)eAliens < 0)
                                eAliens = YES_NO.YN_NO;

                            AliensChange();
                            break;
                    }
                    // Every selection index from 0 to 4 matches a case, so each accepted left
                    // press changes a value and plays the cue.
                    Sound.PlayCue(Sounds.BALLHITEDGES);
                }
                // Change value right
                else if (currentGamePadState.DPad.Right == ButtonState.Pressed && OldInput[i].DPad.Right != ButtonState.Pressed
                    || (currentGamePadState.ThumbSticks.Left.X > 0 && Math.Abs(OldInput[i].ThumbSticks.Left.X) < 0.001f)
                    || bRIGHT)
                {
                    switch (iCurrentSelection)
                    {
                        case AI:
                            eAIDifficulty++;
                            // Hard (2) + 1 = 3, which is greater than Hard, so it wraps back to
                            // Easy.
                            if (eAIDifficulty > AI_DIFFICULTY.AD_HARD)
                                eAIDifficulty = AI_DIFFICULTY.AD_EASY;

                            AIDifficultyChange();
                            break;
                        case SC:
                            iWinScore++;
                            // Increasing from 10 gives 11, which wraps to 1.
                            if (iWinScore > 10)
                                iWinScore = 1;

                            WinScoreChange();
                            break;
                        case BS:
                            eBatTypes++;
                            if (eBatTypes > BATTYPES.BT_TRIANGLE)
                                eBatTypes = BATTYPES.BT_NORMAL;

                            BatTypesChange();
                            break;
                        case MB:
                            eMultiball++;
                            if (eMultiball > YES_NO.YN_NO)
                                eMultiball = YES_NO.YN_YES;

                            MultiballChange();
                            break;
                        case AL:
                            eAliens++;
                            if (eAliens > YES_NO.YN_NO)
                                eAliens = YES_NO.YN_YES;

                            AliensChange();
                            break;
                    }
                    Sound.PlayCue(Sounds.BALLHITEDGES);
                }
                // Snapshots are stored after both checks for this index so that the next frame's
                // edge tests compare against this frame.
                OldInput[i] = currentGamePadState;
                OldInput2[i] = currentKeyboardState;
            }
            // Items are advanced once per frame, after all four input indices have been processed.
            foreach (cMenuItem item in Items)
            {
                item.Update(_fTimeDelta);
            }
        }

        /// <summary>
        /// Each change helper rewrites the label of one fixed item index using the same spacing as
        /// Initalize, so a label reads the same whether it was set by default or by cycling.
        /// </summary>
        private void AIDifficultyChange()
        {
            if (eAIDifficulty == AI_DIFFICULTY.AD_EASY)
                Items[0].Text = "AI Difficulty  Easy";
            else if (eAIDifficulty == AI_DIFFICULTY.AD_MEDIUM)
                Items[0].Text = "AI Difficulty  Medium";
            else if (eAIDifficulty == AI_DIFFICULTY.AD_HARD)
                Items[0].Text = "AI Difficulty  Hard";
        }

        private void WinScoreChange()
        {
            // The number is appended directly to the label text; for example, 10 gives "Win Score
            // 10".
            Items[1].Text = "Win Score      " + iWinScore;
        }

        private void MultiballChange()
        {
            if (eMultiball == YES_NO.YN_NO)
                Items[3].Text = "Multiball      No";
            else if (eMultiball == YES_NO.YN_YES)
                Items[3].Text = "Multiball      Yes";
        }

        private void AliensChange()
        {
            if (eAliens == YES_NO.YN_NO)
                Items[4].Text = "Aliens         No";
            else if (eAliens == YES_NO.YN_YES)
                Items[4].Text = "Aliens         Yes";
        }

        /// <summary>
        /// Only the four declared bat shapes are matched. The range checks in Update keep eBatTypes
        /// within them, so a label is always set.
        /// </summary>
        private void BatTypesChange()
        {
            if (eBatTypes == BATTYPES.BT_NORMAL)
                Items[2].Text = "Bat Shape      Normal";
            else if (eBatTypes == BATTYPES.BT_CURVED)
                Items[2].Text = "Bat Shape      Curved";
            else if (eBatTypes == BATTYPES.BT_RHOMBUS)
                Items[2].Text = "Bat Shape      Rhombus";
            else if (eBatTypes == BATTYPES.BT_TRIANGLE)
                Items[2].Text = "Bat Shape      Triangle";
        }
        #endregion
    }
}
