using System;
using System.Collections.Generic;

namespace Pong
{
    public class cLevel
    {
		public enum PLAYERTYPE
		{
			PT_NONE,
			PT_LOCAL,
			PT_LOCALSIDEBY,
			PT_AI,
			PT_AISIDEBY,
			PT_REMOTE,
			PT_LINKEDTO0,
			PT_LINKEDTO1,
			PT_LINKEDTO2,
			PT_LINKEDTO3,
		}

		public class LevelData
		{
			/// <summary>
			/// iNumBalls is how many balls the timer releases. iMaxBalls is how many ball slots are
			/// searched for a free ball.
			/// </summary>
			public int			iNumBalls;
			public int			iMaxBalls;
			public float		fBallSpawnTimer;

			public WINTYPES		iWinCondition;
			public int			iWinningScore;

			public LOSTTYPES	iLostCondition;

			public int			iMaxAliens;
			public float		fAlienSpawnTimer;

			public int			iExtraBallChances;

			public PLAYERTYPE[]	PlayerInfo;
			public BATTYPES[]	BatTypeInfo;

			public int[]		TeamInfo;

			public LevelData (int _iNumBalls, int _iMaxBalls, float _fBallSpawnTimer, WINTYPES _iWinCondition,
				int _iWinningScore, LOSTTYPES _iLostCondition, int _iMaxAliens, float _fAlienSpawnTimer, 
				int _iExtraBallChances,
                PLAYERTYPE[] _PlayerInfo, BATTYPES[] _BatTypeInfo, int[] _TeamInfo	)
			{
				iNumBalls				= _iNumBalls;
				iMaxBalls				= _iMaxBalls;
				fBallSpawnTimer			= _fBallSpawnTimer;

				iWinCondition			= _iWinCondition;
				iWinningScore			= _iWinningScore;

				iLostCondition			= _iLostCondition;

				iMaxAliens				= _iMaxAliens;
				fAlienSpawnTimer		= _fAlienSpawnTimer;

				iExtraBallChances		= _iExtraBallChances;
				
				PlayerInfo				= _PlayerInfo;
				BatTypeInfo				= _BatTypeInfo;

				TeamInfo				= _TeamInfo;
			}

			/// <summary>
			/// Copies the values into an existing object, including its arrays. The destination
			/// arrays must already be allocated and at least as long as this object's arrays, or
			/// Array.CopyTo throws.
			/// </summary>
			public void CopyTo(LevelData _Data)
			{
				_Data.iNumBalls				= iNumBalls;
				_Data.iMaxBalls				= iMaxBalls;
				_Data.fBallSpawnTimer       = fBallSpawnTimer;

				_Data.iWinCondition			= iWinCondition;
				_Data.iWinningScore			= iWinningScore;

				_Data.iLostCondition		= iLostCondition;

				_Data.iMaxAliens			= iMaxAliens;
				_Data.fAlienSpawnTimer	    = fAlienSpawnTimer;

				_Data.iExtraBallChances		= iExtraBallChances;


				PlayerInfo.CopyTo( _Data.PlayerInfo, 0 );
				BatTypeInfo.CopyTo( _Data.BatTypeInfo, 0 );

				TeamInfo.CopyTo( _Data.TeamInfo, 0 );
			}
		}

		/// <summary>
		/// The order matters. Each shape has _L then _R, so a shape index * 2 + team (0 or 1) lands
		/// on the right member. Inserting or reordering values changes which bat every multiplayer
		/// team gets.
		/// </summary>
		public enum BATTYPES
		{
			BT_NORMAL_L,
			BT_NORMAL_R,
			BT_CURVED_L,
			BT_CURVED_R,
			BT_RHOMBUS_L,
			BT_RHOMBUS_R,
			BT_TRIANGLE_L,
			BT_TRIANGLE_R,
			BT_CAVE_L,
			BT_CAVE_R
		}

		public enum WINTYPES
		{
			WT_SCOREX
		}

		public enum LOSTTYPES
		{
			LT_NONE,
			LT_LOSEGUYS
		}

		public const int	NUMSINGLEPLAYERLEVELS = 25;
		const int NUMMULTIPLAYERLEVELS = 3;

		public enum LEVELFINISHED
		{
			LF_ENDLEVEL,
			LF_ENDSUPER,
			LF_ENDGAME,
			LF_ENDMULTI,
			LF_FAILED
		}

		/// <summary>
		/// Arrays are ordered by slot 0-3. TeamInfo values are 0 or 1.
		/// </summary>
		static LevelData Level1 = new LevelData( 
			1,		//	Balls to spawn
			1,		//	Max balls
			10, 	//	Spawn timer
        
			cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
			1,		//	X - Value
			cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition
        
			5,		//	Max aliens
			3,		//	Alien spawn timer
			0,
				//	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
				new PLAYERTYPE[4] {	PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI },		new BATTYPES[4]{ BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }	,		new int[4]{ 0,1,0,1}
				);


        static LevelData Level2 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);




        static LevelData Level3 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);

        static LevelData Level4 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);



        static LevelData Level5 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            5,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            3,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level6 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);



        static LevelData Level7 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);



        static LevelData Level8 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);




        static LevelData Level9 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            3,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);

        static LevelData Level10 = new LevelData(
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            5,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level11 = new LevelData(
            
            2,		//	Balls to spawn
            2,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);

        static LevelData Level12 = new LevelData(
            3,		//	Balls to spawn
            3,		//	Max balls
            12, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);



        static LevelData Level13 = new LevelData(
            1,		//	Balls to spawn
            2,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            3,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level14 = new LevelData(
            1,		//	Balls to spawn
            3,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_CURVED_R, BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level15 = new LevelData(
            
            4,		//	Balls to spawn
            4,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            5,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);



        static LevelData Level16 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO3, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 0, 1, 1 }
			);

        static LevelData Level17 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            3,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_LINKEDTO3, PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level18 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCALSIDEBY,PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO3, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 0, 1, 1 }
			);



        static LevelData Level19 = new LevelData(
            
            2,		//	Balls to spawn
            2,		//	Max balls
            6, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCALSIDEBY,PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO3, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 0, 1, 1 }
			);


        static LevelData Level20 = new LevelData(
            
            1,		//	Balls to spawn
            3,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            5,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_LINKEDTO3, PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level21 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            3,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_CURVED_R }, new int[4] { 0, 1, 0, 1 }
			);


        static LevelData Level22 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_CAVE_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_CAVE_R }, new int[4] { 0, 1, 0, 1 }
			);



        static LevelData Level23 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            5,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO3, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_TRIANGLE_L, BATTYPES.BT_TRIANGLE_R, BATTYPES.BT_TRIANGLE_L, BATTYPES.BT_TRIANGLE_R }, new int[4] { 0, 0, 1, 1 }
			);

        static LevelData Level24 = new LevelData(
            
            1,		//	Balls to spawn
            1,		//	Max balls
            0, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            1,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            4,		//	Max aliens
            3,		//	Alien spawn timer
			0,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_CURVED_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_CURVED_R }, new int[4] { 0, 1, 0, 1 }
			);




        static LevelData Level25 = new LevelData(
            1,		//	Balls to spawn
            3,		//	Max balls
            10, 	//	Spawn timer

            cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
            5,		//	X - Value
            cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

            3,		//	Max aliens
            3,		//	Alien spawn timer
			1,
            //	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
            new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_NONE, PLAYERTYPE.PT_AI }, new BATTYPES[4] { BATTYPES.BT_RHOMBUS_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_RHOMBUS_R }, new int[4] { 0, 1, 0, 1 }
			);


		static LevelData Multiplayer1 = new LevelData(
			
			2,		//	Balls to spawn
			3,		//	Max balls
			0,		//	Spawn timer

			cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
			10,		//	X - Value
			cLevel.LOSTTYPES.LT_NONE,	//	Loosing Condition

			1,		//	Max aliens
			3,		//	Alien spawn timer
			0,
			//	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
			new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_AI, PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO1 }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0,1 }
			);


        static LevelData Multiplayer2 = new LevelData(
    		3,		//	Balls to spawn
			4,		//	Max balls
			3,		//	Spawn timer

			cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
			10,		//	X - Value
			cLevel.LOSTTYPES.LT_NONE,	//	Loosing Condition

            1,		//	Max aliens
            3,		//	Alien spawn timer
			0,
			//	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
			new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_AI, PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO1 }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0,1 }
			);




		static LevelData Multiplayer3 = new LevelData(
			
			4,		//	Balls to spawn
			5,		//	Max balls
			5,		//	Spawn timer

			cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
			10,		//	X - Value
			cLevel.LOSTTYPES.LT_NONE,	//	Loosing Condition

			1,		//	Max aliens
			3,		//	Alien spawn timer
			0,
			
			//	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
			new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_AI, PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO1 }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0,1 }
			);
			

		static LevelData[] Levels	=		{	Level1,	Level2,	Level3,	Level4,	Level5,
												Level6,	Level7,	Level8,	Level9,	Level10,
												Level11,Level12,Level13,Level14,Level15,
												Level16,Level17,Level18,Level19,Level20,
												Level21,Level22,Level23,Level24,Level25,
												Multiplayer1
											};

		/// <summary>
		/// Trial mode picks from this list by the same level number modulo 25.
		/// </summary>
		static LevelData[] TrialLevels = { Level1, Level4, Level11, Level17, Level21, Level1, Level1, Level1, Level1, Level1, Level1, Level1, Level1, Level1, Level1, Level1 };
		static LevelData[] MultiplayerLevels = { Multiplayer1, Multiplayer2,Multiplayer3 };


		public static int iLevel;
		public static int iExtraBallCount;

		/// <summary>
		/// This is the working copy of the current stage, and it is overwritten on every
		/// SetupLevel. Its arrays must keep four entries so that a preset can be copied into them.
		/// </summary>
		public static LevelData ScratchLevelData = new LevelData(
			1,		//	Balls to spawn
			1,		//	Max balls
			1, 	//	Spawn timer

			cLevel.WINTYPES.WT_SCOREX,  //	Winning Condition
			1,		//	X - Value
			cLevel.LOSTTYPES.LT_LOSEGUYS,	//	Loosing Condition

			1,		//	Max aliens
			1,		//	Alien spawn timer
			1,
			//	[3]=PlayerInfo					[3] = BatTypeInfo	[3] = TeamInfo
			new PLAYERTYPE[4] { PLAYERTYPE.PT_LOCAL,PLAYERTYPE.PT_AI, PLAYERTYPE.PT_LINKEDTO0, PLAYERTYPE.PT_LINKEDTO1 }, new BATTYPES[4] { BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R, BATTYPES.BT_NORMAL_L, BATTYPES.BT_NORMAL_R }, new int[4] { 0, 1, 0, 1 }
			);

        public static bool bSideby;

		/// <summary>
		/// Each entry is 0, 1 or -1. The -1 entries are given a side by slot when TeamInfo is
		/// built.
		/// </summary>
		public static int[] iMultiPlayerTeam = new int[4]; 
		public static LEVELFINISHED LevelFinishType = new LEVELFINISHED();

		/// <summary>
		/// Resets all stage state for the chosen mode: the preset, the seats, the teams, balls,
		/// effects, aliens and the grid. _bFirstTime controls whether multiplayer seats are
		/// reordered by team.
		/// </summary>
		public static void SetupLevel(int _iLevel, Game1.GAMESTATE _eState, bool _bFirstTime)
		{

			iLevel = _iLevel;
			bSideby = false;
			iExtraBallCount = 0;

			// The level number wraps every 25 levels, so level 25 sets up the same grid as level
			// 0.
			int levelNo = iLevel % NUMSINGLEPLAYERLEVELS;

			if (_eState == Game1.GAMESTATE.GS_TRIALMODE)
			{
				// The preset is copied into ScratchLevelData, not assigned to it. The changes made
				// to the scratch arrays below therefore never alter the shared static presets.
				TrialLevels[(iLevel % NUMSINGLEPLAYERLEVELS)].CopyTo(ScratchLevelData);
				levelNo = (iLevel % NUMSINGLEPLAYERLEVELS);
			}
			else if (_eState == Game1.GAMESTATE.GS_SINGLEPLAYER || _eState == Game1.GAMESTATE.GS_COOPERATIVE)
			{
				Levels[(iLevel % NUMSINGLEPLAYERLEVELS)].CopyTo(ScratchLevelData);
				levelNo = (iLevel % NUMSINGLEPLAYERLEVELS);
			}
			else
			{
				MultiplayerLevels[(iLevel % NUMMULTIPLAYERLEVELS)].CopyTo(ScratchLevelData);
			}

			if (_eState == Game1.GAMESTATE.GS_MULTIPLAYER)
			{
				// The multiplayer options are read from the S_MULTOPTIONS screen, so it must be a
				// cMultiplayerOptionsPage.
				cMultiplayerOptionsPage Page = (cMultiplayerOptionsPage)Program.game.Menu.Screens[(int)cMenu.SCREENS.S_MULTOPTIONS];
				int TeamedPlayers = 0;

				// The reordering only happens on the first call. Repeating it on a restart would
				// reshuffle pads that are already in order.
				if (_bFirstTime == true)
				{
					// Counts the players set to team 0. Three or more on one side switches the
					// options page to the defensive layout. This is only done on the first setup,
					// so later restarts keep whatever layout is set.
					for (int i = 0; i < 4; i++)
					{
						if (iMultiPlayerTeam[i] == 0)
							TeamedPlayers++;
					}

					if (TeamedPlayers >= 3)
						Page.eTeamLayout = cMultiplayerOptionsPage.TEAM_LAYOUT.TL_DEFENSIVE;

					// If Team is set to leftPs, then ensure they are leftPs in the controller settings
					int FirstPad = 0;
					// Moves every team-0 player into the lowest slots, carrying the controller
					// index along. For example, teams {1,0,1,0} become {0,0,1,1}: slot 1 swaps
					// with slot 0, then slot 3 swaps with slot 1. The controller index and the
					// team must be swapped together, or a pad ends up driving the other team's
					// bat.
					for (int i = 0; i < 4; i++)
					{
						if (iMultiPlayerTeam[i] == 0)
						{
							int temp;
							temp = cPlayer.iControllerIndex[i];
							cPlayer.iControllerIndex[i] = cPlayer.iControllerIndex[FirstPad];
							cPlayer.iControllerIndex[FirstPad] = temp;

							temp = iMultiPlayerTeam[FirstPad];
							iMultiPlayerTeam[FirstPad] = iMultiPlayerTeam[i];
							iMultiPlayerTeam[i] = temp;

							FirstPad = FirstPad + 1;

						}
					}


					// If Team is set to rightPs, then ensure they are rightPs in the controller settings
					FirstPad = 3;
					// Mirrors the loop above from slot 3 downward, so team-1 players end up in the
					// highest slots. It runs after the team-0 pass, so players with team -1 fill
					// whatever slots are left in the middle.
					for (int i = 3; i >= 0; i--)
					{
						if (iMultiPlayerTeam[i] == 1)
						{

							int temp;
							temp = cPlayer.iControllerIndex[FirstPad];
							cPlayer.iControllerIndex[FirstPad] = cPlayer.iControllerIndex[i];
							cPlayer.iControllerIndex[i] = temp;

							temp = iMultiPlayerTeam[FirstPad];
							iMultiPlayerTeam[FirstPad] = iMultiPlayerTeam[i];
							iMultiPlayerTeam[i] = temp;

							FirstPad = FirstPad - 1;

						}
					}

				}
				for (int i = 0; i < 4; i++)
				{

					// A controller index of -1 marks an empty seat, and that bat is handed to the
					// AI.
					if (cPlayer.iControllerIndex[i] != -1)	//If controller is active
					{
						ScratchLevelData.PlayerInfo[i] = PLAYERTYPE.PT_LOCAL;
					}
					else
					{
						ScratchLevelData.PlayerInfo[i] = PLAYERTYPE.PT_AI;
					}

				}
				for (int i = 0; i < 4; i++)
				{
					ScratchLevelData.TeamInfo[i] = iMultiPlayerTeam[i];

					// A team of -1 means no team was chosen. Slots 0-1 then default to team 0 and
					// slots 2-3 to team 1, so TeamInfo never holds -1 when the bat type is derived
					// from it.
					if (iMultiPlayerTeam[i] == -1)
					{
						if (i < 2)
						{
							ScratchLevelData.TeamInfo[i] = 0;
						}
						else
						{
							ScratchLevelData.TeamInfo[i] = 1;
						}
					}
				}

			}

			for (int i = 0; i < 4; i++)
			{
				if (_eState == Game1.GAMESTATE.GS_COOPERATIVE)
				{
					// In co-op, when slot 2 is on team 0 and linked to player 0, slot 2 becomes
					// the second human. It takes slot 1's controller, and slot 1's index is set to
					// -1 so the same pad does not drive two bats.
					if (ScratchLevelData.TeamInfo[2] == 0 && ScratchLevelData.PlayerInfo[2] == PLAYERTYPE.PT_LINKEDTO0)
					{
						if (i == 2)		//Player 2 is in the same team as Player 0 in this case
						{
							ScratchLevelData.PlayerInfo[i] = PLAYERTYPE.PT_LOCAL;
							cPlayer.iControllerIndex[2] = cPlayer.iControllerIndex[1];
							cPlayer.iControllerIndex[1] = -1;
						}

					}
					else
					{
						// Otherwise slot 1 becomes the second human, with player 0's bat shape and
						// team 0. It takes slot 2's controller only when slot 1 has none.
						if (i == 1)
						{
							ScratchLevelData.PlayerInfo[i] = PLAYERTYPE.PT_LOCAL;
							ScratchLevelData.BatTypeInfo[i] = ScratchLevelData.BatTypeInfo[0];
							ScratchLevelData.TeamInfo[i] = 0;
							if (cPlayer.iControllerIndex[1] == -1)
							{
								cPlayer.iControllerIndex[1] = cPlayer.iControllerIndex[2];
							}
						}
					}
				}
				else if (_eState == Game1.GAMESTATE.GS_MULTIPLAYER)
				{
					// This branch sits inside the per-slot loop, so the page settings are
					// reapplied for each of the four slots. Every pass writes the same values.
					cMultiplayerOptionsPage Page = (cMultiplayerOptionsPage)Program.game.Menu.Screens[(int)cMenu.SCREENS.S_MULTOPTIONS];

					for (int j = 0; j < 4; j++)
					{
						// Bat types come in left/right pairs, so shape * 2 + team picks the right
						// one: team 0 gets the _L member and team 1 the _R member. For example, an
						// eBatTypes value of 1 with team 1 gives 3, which is BT_CURVED_R. This
						// only works if every TeamInfo entry is 0 or 1, which the loop that maps
						// -1 teams ensures.
						ScratchLevelData.BatTypeInfo[j] = (BATTYPES)((int)Page.eBatTypes * 2 + ScratchLevelData.TeamInfo[j]);
					}

					ScratchLevelData.iWinningScore = Page.iWinScore;


					// With multiball off, both the spawn count and the ball-slot limit drop to 1.
					// Only one ball is ever released, and only ball slot 0 is searched.
					if (Page.eMultiball == cMultiplayerOptionsPage.YES_NO.YN_NO)
					{
						ScratchLevelData.iNumBalls = 1;
						ScratchLevelData.iMaxBalls = 1;
					}

					if (Page.eAliens == cMultiplayerOptionsPage.YES_NO.YN_NO)
					{
						ScratchLevelData.iMaxAliens = 0;
					}
					else
					{
						// With aliens on, multiplayer uses this cap instead of the preset's value
						// of 1.
						ScratchLevelData.iMaxAliens = 12;
					}

					// Multiplayer stages have no single-player number. -1 makes the grid call
					// below receive 0.
					levelNo = -1;
				}

				// One side-by-side local seat in any slot is enough to turn side-by-side mode on
				// for the whole stage.
				if (ScratchLevelData.PlayerInfo[i] == PLAYERTYPE.PT_LOCALSIDEBY)
					bSideby = true;

				// Every slot is initialised, including PT_NONE seats, with its bat type and team.
				Program.game.Player[i].Initalize(i, ScratchLevelData.BatTypeInfo[i], ScratchLevelData.TeamInfo[i]);

				// Only AI seats get an AI controller set up. Local and linked seats do not.
				if (ScratchLevelData.PlayerInfo[i] == PLAYERTYPE.PT_AI || ScratchLevelData.PlayerInfo[i] == PLAYERTYPE.PT_AISIDEBY)
				{
					Program.game.AIPlayer[i].Initalize(i);
				}


			}
			
			Program.game.Ball[0].ClearBallSpawnLocations();

			// Exactly two teams are reset, matching TeamInfo values 0 and 1.
			for(int i =0; i<2; i++)					// Init teams
			{
				Program.game.Team[i].SetupLevel();
			}

			Program.game.EffectManager.StopAllEffects();
			Program.game.AlienManager.StopAllAliens();

			// Grid levels are 1-based. Single-player levels 0-24 map to grids 1-25, and
			// multiplayer maps to 0.
			cGrid.SetupGridForLevel(levelNo+1);

			// A zero timer means the first Spawnball call, with any positive time delta, releases
			// a ball at once.
			cBall.fSpawnTimer =	0;
			// The active count restarts at zero. Spawnball compares this count against iNumBalls,
			// so leaving it stale would block spawning in the new stage.
			cBall.iNumActive = 0;

			cBall.iNextDir = 1;
		}


		//------------------------
		//Spawn ball
		public static void Spawnball(float _fTimeDelta)
		{
			cBall.fSpawnTimer -= _fTimeDelta;

			if(cBall.fSpawnTimer < 0 && cBall.iNumActive < ScratchLevelData.iNumBalls)		//Time to spawn a ball
			{
				// Only the first iMaxBalls ball slots are searched. If all of them are busy,
				// nothing spawns and the timer stays negative, so it tries again on the next call.
				for(int i  = 0; i< ScratchLevelData.iMaxBalls; i++)
				{
					if( Program.game.Ball[i].State == cBall.BALLSTATE.BS_INACTIVE)
					{
						Program.game.Ball[i].Init();
						cBall.fSpawnTimer =	ScratchLevelData.fBallSpawnTimer;
						cBall.iNumActive++;

						return;
					}
				}
			}
		}

		//------------------------
		//Free ball and spawn at position
		public static void FindFreeBallAndSpawnIt(int _x, int _y)
		{
			for (int i = 0; i < ScratchLevelData.iMaxBalls; i++)
			{
				if (Program.game.Ball[i].State == cBall.BALLSTATE.BS_INACTIVE)
				{
					Program.game.Ball[i].Init();
					Program.game.Ball[i].vPosition.X = _x;
					Program.game.Ball[i].vPosition.Y = _y;
					Program.game.Ball[i].State = cBall.BALLSTATE.BS_MOVING;

					// The active count still goes up, so balls placed here count toward the
					// iNumBalls limit in Spawnball.
					cBall.iNumActive++;
					return;
				}
			}

		}






	}
}
