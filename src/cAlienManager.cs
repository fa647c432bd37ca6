/*
 * Manages a fixed pool of 20 cAlien objects, a table of spawn points and a static per-type table
 * of size, animation and speed settings. The constructor builds the pool and loads a texture into
 * each type entry. Level setup fills the spawn table through AddSpawnLocation. Update then counts
 * down a timer while some ball is not dormant, picks a random spawn point, centres that type's
 * sprite on it, and places the alien into the first free pool slot before updating the whole pool.
 * StopAllAliens deactivates the pool and empties the spawn table, so spawning stays off until new
 * locations are added.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pong
{
public class cAlienManager
{
	public const int MAX_ALIENS = 20;
	public const int ALIENS_TURKEY = 0;
	public const int ALIENS_STAR = 1;
	public const int ALIENS_NUM = 2;
	public const int MAX_SPAWNLOCS = 24;

	/// <summary>
	/// Per-type settings; pTexture stays null until the manager's constructor loads it.
	/// </summary>
	public struct sALIENS
	{
		public Texture2D	pTexture;
		public int			iWidth;
		public int			iHeight;
		public int			iNumFrames;
		public int			iAnimSpeed;
		public float			fXSpeed;
		public float			fYSpeed;
		public float			fMaxXSpeed;
		public float			fMaxYSpeed;
		public int			iRadius;
		public bool			bPing;

		public sALIENS(int _iWidth,
					   int _iHeight,
					   int _iNumFrames,
					   int _iAnimSpeed,
					   float _fXSpeed,
					   float _fYSpeed,
					   float _fMaxXSpeed,
					   float _fMaxYSpeed,
					   int _iRadius,
					   bool _bPing)
		{
			pTexture	= null;
			iWidth	= _iWidth;
			iHeight	= _iHeight;
			iNumFrames = _iNumFrames;
			iAnimSpeed = _iAnimSpeed;
			fXSpeed	= _fXSpeed;
			fYSpeed	= _fYSpeed;
			fMaxXSpeed	= _fMaxXSpeed;
			fMaxYSpeed	= _fMaxYSpeed;
			iRadius	= _iRadius;
			bPing		= _bPing;
		}
	};

	private static cAlienManager.sALIENS Alien_02=new cAlienManager.sALIENS(32, 32, 39, 2, 0.06f,0.05f, 2, 1.2f, 16, true);
	private static cAlienManager.sALIENS Alien_03=new cAlienManager.sALIENS(54, 54, 8, 99,0f,0f,0,0,27, false);
	private static cAlienManager.sALIENS Alien_04=new cAlienManager.sALIENS(48, 48, 39, 1, 0.0f,0.19f,0f,2f,32, true);
	private static cAlienManager.sALIENS Alien_01=new cAlienManager.sALIENS(72, 72, 79, 1, 0.14f,0.11f,3.2f,2.6f,36, false);
	private static cAlienManager.sALIENS Alien_00=new cAlienManager.sALIENS(84, 84, 40, 3, 0.025f, 0.02f, 1.3f, 1.0f, 42, true);
	private static cAlienManager.sALIENS Alien_05=new cAlienManager.sALIENS(110, 110, 40, 1, 0.18f, 0.24f, 2.4f, 3.0f, 55, true);
  
	/// <summary>
	/// Entries are indexed by alien type, the iType stored in spawn locations. Being structs, they
	/// are copies, so textures set below land in these entries, not in the Alien_0x fields.
	/// </summary>
	public static cAlienManager.sALIENS[] Aliens = { Alien_00, Alien_01, Alien_02,
													 Alien_03, Alien_04, Alien_05 };
	public cAlien[]	Alien = new cAlien[MAX_ALIENS];

	public struct sSPAWNLOCATIONS
	{
		public int iX;
		public int iY;
		public int iType;
		public int	iMoveType;
	};

	/// <summary>
	/// Counts Update calls; starting at 180, the first spawn happens on the 181st call, when the
	/// pre-decrement reaches -1.
	/// </summary>
	private int	iSpawnTimer = 180;
	public sSPAWNLOCATIONS[] SpawnLocs;
	private int	iNumSpawnLocs = 0;
	public int	iNumActiveAliens = 0;

	public cAlienManager()
	{
		SpawnLocs = new sSPAWNLOCATIONS[MAX_SPAWNLOCS];
		
		for (int i = 0; i < MAX_ALIENS; i++)
		{
			Alien[i] = new cAlien(i);
		}

		string s = "sprites/jack";
		cAlienManager.Aliens[0].pTexture = Program.game.Content.Load<Texture2D>(s);

		s = "sprites/joker";
		cAlienManager.Aliens[1].pTexture = Program.game.Content.Load<Texture2D>(s);

		s = "sprites/ace";
		Aliens[2].pTexture = Program.game.Content.Load<Texture2D>(s);

		s = "sprites/queen";
		Aliens[3].pTexture = Program.game.Content.Load<Texture2D>(s);

		s = "sprites/extraball";
		Aliens[4].pTexture = Program.game.Content.Load<Texture2D>(s);

		s = "sprites/king";
		Aliens[5].pTexture = Program.game.Content.Load<Texture2D>(s);
	}

	public void Unload()
	{
		for (int i=0; i < ALIENS_NUM; i++) 
		{
			Aliens[i].pTexture.Dispose();
			Aliens[i].pTexture = null;
		}
	}

	public void Update()
	{
		// No spawning happens without spawn points or while all balls are dormant, but existing
		// aliens still update below.
		if (iNumSpawnLocs > 0 && !Program.game.AllBallsAreDormant()) 
		{
			if (--iSpawnTimer < 0 && iNumActiveAliens < cLevel.ScratchLevelData.iMaxAliens) 
			{
				// The level gives the delay in seconds, and it is multiplied by 60 to get Update
				// calls, e.g. 2.5 gives 150.
				iSpawnTimer = (int) (cLevel.ScratchLevelData.fAlienSpawnTimer * 60);
				// NextDouble is in [0,1), so i ranges from 0 to iNumSpawnLocs - 1.
				int	i = (int)(Program.game.Rand.NextDouble() * iNumSpawnLocs);

				Vector2 s = new Vector2();

				// Offsets by half the sprite size so the sprite is centred on the point, e.g. x
				// 300 with width 84 gives 258.
				s.X = SpawnLocs[i].iX - Aliens[SpawnLocs[i].iType].iWidth / 2;
				s.Y = SpawnLocs[i].iY - Aliens[SpawnLocs[i].iType].iHeight / 2;

				CreateAndPlaceAlien(s, SpawnLocs[i].iType, SpawnLocs[i].iMoveType);
				// Counted here up front; CreateAndPlaceAlien takes it back if no slot is free or
				// Init fails.
				iNumActiveAliens++;
			}
		}

		for (int i = 0; i < MAX_ALIENS; i++)
		{
			Alien[i].Update();
		}
	}

	public void Draw(SpriteBatch _Drawer)
	{
		for (int i = 0; i < MAX_ALIENS; i++)
		{
			Alien[i].Draw(_Drawer);
		}
	}

	public void StopAllAliens()
	{
		// Resetting the count stops spawning and makes the next AddSpawnLocation start again at
		// index 0.
		iNumSpawnLocs = 0;
		for (int i = 0; i < MAX_ALIENS; i++) 
		{
			Alien[i].bActive = false;
		}
		iNumActiveAliens = 0;
	}

	public void AddSpawnLocation(int _x, int _y, int _which, int _movetype)
	{
		// Converts grid cells of 32 pixels to screen pixels with a (128, 80) origin, e.g. cell (2,
		// 1) gives (192, 112).
		SpawnLocs[iNumSpawnLocs].iX = _x * 32 + 128;
		SpawnLocs[iNumSpawnLocs].iY = _y * 32 + 80;
		SpawnLocs[iNumSpawnLocs].iType = (_which - 1);//to zero-based
		SpawnLocs[iNumSpawnLocs].iMoveType = _movetype;
		iNumSpawnLocs++;
	}

	public void CreateAndPlaceAlien(Vector2 _pos, int _which, int _movetype)
	{
		// The first inactive slot is used, and only one slot is tried before returning.
		for (int i = 0; i < cAlienManager.MAX_ALIENS; i++)
		{
			if (!Alien[i].bActive)
			{
				if (Alien[i].Init(_pos, _which, _movetype) == false)
				{
					iNumActiveAliens--;
				}

				return;
			}
		}

		// Every slot is active, so the caller's increment is undone.
		iNumActiveAliens--;
	}

};
}
