/*
 * Names the game's sound cues, which the alien code passes to Sound.PlayCue; sound effects come
 * first, followed by a group of MUSIC_ entries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pong
{    
    public enum Sounds
    {
        BALLHITBAT,
        BALLHITEDGES,
        BALLHITBRICK,
        BALLEXPLODE,
        BALLSPAWN,
        BRICKPOP,
        LEVELSTART,
        ENDOFLEVEL,
        ALIENPOP,
        ALIENAPPEAR1,
        ALIENAPPEAR2,
        EXTRABALL,
        CROWDBOO,
        MENUNEWPAGE,

        /// <summary>
        /// Each entry's value comes from its position in the list, so adding or moving an entry
        /// renumbers every entry after it.
        /// </summary>
        MUSIC_GAMEOVER,        
        MUSIC_LEVEL1,
        MUSIC_LEVEL2,

        MUSIC_TITLE,
        MUSIC_TWEEN,
        MUSIC_TWEEN5,
        MUSIC_L,
        MUSIC_MAIN02
    };
}
