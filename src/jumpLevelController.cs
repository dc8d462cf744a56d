/*
 * Holds hand-written timing tables for three game modes, ten levels each, exposed as public arrays
 * of two-dimensional float arrays. Awake builds every table in code, so the data exists only after
 * Awake has run, and any levelData present before then is replaced. Each table is indexed as
 * levelData[row, column], with four columns and a row count that differs by level. Levels 0 to 3
 * have the same row count in all three modes: 5, 7, 10 and 15. Start and Update are empty, so the
 * class does no work after Awake.
 */
using UnityEngine;

/// <summary>
/// Any component reading the config arrays depends on this Awake having finished. For objects
/// active at scene load, Unity runs every Awake before any Start, so reads made from another
/// component's Start see filled tables.
/// </summary>
public class jumpLevelController : MonoBehaviour
{
	/// <summary>
	/// Public flag that nothing in this class reads or writes, so none of the tables below depend
	/// on it.
	/// </summary>
	public bool isFast;

	/// <summary>
	/// Marked serializable so that the arrays of LevelConstruct appear as element lists in the
	/// Inspector. The wrapper lets each level hold its own rectangular table inside an ordinary
	/// one-dimensional array.
	/// </summary>
	[System.Serializable]
	public class LevelConstruct{
		/// <summary>
		/// Rectangular table with four columns, read as levelData[row, col]. Column 0 is labelled
		/// delay time and column 1 height. Columns 2 and 3 are labelled n/a, yet every row in every
		/// table holds only 0 or 1 there. GetLength(0) gives the row count, for example 5 for level
		/// 0 of each mode and 17 for levelPerfectConfig[9]. Unity does not serialize
		/// multidimensional arrays, so this table is filled in Awake rather than edited in the
		/// Inspector.
		/// </summary>
		public float[,]levelData;
	};

	/// <summary>
	/// Jump-space tables, one per level from 0 to 9. Awake writes only indices 0 to 9, so any slots
	/// beyond the tenth are left untouched. Here column 1 is only ever 0 or 1, and delays run from
	/// 1 to 2. For example, level 4 has 12 rows, and its last row {2,1,1,1} is the only one in that
	/// level with column 1 set.
	/// </summary>
	public LevelConstruct[] levelSpaceConfig = new LevelConstruct[10];
	/// <summary>
	/// Jump-high tables: column 1 runs from 5 to 8, and all delays are 1 or below except a single
	/// 1.4 in level 9. Level 3 begins with the same ten rows as level 2 and adds five more, giving
	/// 15 rows.
	/// </summary>
	public LevelConstruct[] levelHighConfig = new LevelConstruct[10];
	/// <summary>
	/// Perfect-attack tables: column 1 runs from 1 to 4, and delays run from 0.2 to 2. From level 4
	/// onward the row count grows by one per level, giving 12, 13, 14, 15, 16 and 17 rows.
	/// </summary>
	public LevelConstruct[] levelPerfectConfig = new LevelConstruct[10];

	/// <summary>
	/// Assigns levelData in all thirty entries, indices 0 to 9 of each array, so each array needs
	/// ten non-null LevelConstruct elements by the time Awake runs. The "during the enemy act"
	/// markers are source comments only: they split rows visually and change nothing in the arrays.
	/// Space level 4 and every high and perfect level from 4 up have no such marker. Some tables
	/// repeat others; for example, space level 6 is space level 3's fifteen rows plus one extra
	/// {1.5f,0,1,1}.
	/// </summary>
	void Awake(){
    //jump space
    //lv0
    levelSpaceConfig[0].levelData = new float[,]{
    //delay time,height,n/a,n/a,
    	{2,0,1,0},
        {2,0,1,1},
        {2,0,0,0},
    //during the enemy act
        {1.5f,0,0,1},
        {1.5f,0,0,1},
    };
    //lv1
    levelSpaceConfig[1].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1.5f,0,0,1},
        {2,0,0,1},
        {1.5f,0,1,0},
    //during the enemy act
        {1.5f,0,1,1},

        {1.5f,0,0,1},
        {1.4f,0,0,1},
        {1.2f,0,1,1},
    };
        //lv2
    levelSpaceConfig[2].levelData = new float[,]{
    //delay time,height,n/a,n/a,
        {1,0,0,0},
        {1.5f,0,0,0},
        {1.5f,0,1,1},
    //during the enemy act
    	{1.5f,0,1,1},
        {1.4f,0,0,1},
        {1.4f,0,0,1},
        {1.2f,0,1,0},
        {1.5f,0,0,0},
        {1.4f,0,0,1},
        {1.2f,0,1,1},
    };
    //lv3
    levelSpaceConfig[3].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{2,0,1,1},
        {1.5f,0,1,1},
        {2,0,0,0},
    //during the enemy act
        {1.5f,0,1,1},
        {1.5f,0,0,0},
        {1.5f,0,0,0},
        {1.2f,0,1,0},
        {1.5f,0,1,1},
        {1.4f,0,1,1},
        {1.5f,0,1,0},
        {1.5f,0,0,0},
        {1.4f,0,0,1},
        {1.4f,0,0,1},
        {1.4f,0,1,1},
        {1.5f,0,1,1},
    };
    //lv4
    levelSpaceConfig[4].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1.5f,0,1,0},
        {1.5f,0,1,0},
        {1.2f,0,1,1},
        {1.4f,0,0,1},
        {1.2f,0,1,0},
        {2,0,0,0},
        {2,0,1,1},
        {1.5f,0,0,1},
        {1.6f,0,1,0},
        {1.2f,0,0,0},
        {1.5f,0,1,0},
        {2,1,1,1},
    };
    //lv5
    levelSpaceConfig[5].levelData = new float[,]{
    //delay time,height,n/a,n/a,
    //during the enemy act
    	{1.2f,0,0,1},
        {1.3f,0,1,1},
        {1.4f,0,0,1},
        {1.5f,1,0,0},
        {1.4f,0,1,1},
        {2,1,1,0},
        {1.5f,0,0,1},

    };
    //lv6
    levelSpaceConfig[6].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{2,0,1,1},
        {1.5f,0,1,1},
        {2,0,0,0},
    //during the enemy act
        {1.5f,0,1,1},
        {1.5f,0,0,0},
        {1.5f,0,0,0},
        {1.2f,0,1,0},
        {1.5f,0,1,1},
        {1.4f,0,1,1},
        {1.5f,0,1,0},
        {1.5f,0,0,0},
        {1.4f,0,0,1},
        {1.4f,0,0,1},
        {1.4f,0,1,1},
        {1.5f,0,1,1},
        {1.5f,0,1,1},
    };
    //lv7
    levelSpaceConfig[7].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,0,1,1},
        {1,1,1,0},
        {2,0,0,0},
    //during the enemy act
        {1.2f,1,1,0},
        {1,0,0,1},
        {1.5f,0,1,0},
        {1.5f,0,1,1},
        {1,0,1,0},

    };
    //lv8
    levelSpaceConfig[8].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1.1f,0,1,0},
        {1,0,0,1},
        {1.2f,0,1,1},
    //during the enemy act
        {1.3f,0,1,1},
        {1.5f,1,1,0},
        {1,1,1,0},
        {2,0,1,0},
        {1,0,1,1},
        {1.2f,0,0,0},
        {1.5f,1,0,1},
        {1.5f,0,1,0},
        {2,1,0,1},
    };
    //lv9
    levelSpaceConfig[9].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{2,1,1,1},
        {1,1,1,0},
    //during the enemy act
        {1,0,1,0},
        {1.2f,0,1,0},
        {1.5f,1,0,1},
        {1,0,1,0},
        {1.2f,0,1,0},
        {1.5f,1,1,1},
        {1,0,1,0},
        {1,0,1,1},
        {2,0,1,0},
        {1.4f,0,1,1},
        {1.6f,1,0,0},
        {1.4f,0,1,0},
        {1.5f,1,1,0},
    };

    //jump high
    //lv0
    levelHighConfig[0].levelData = new float[,]{
    //delay time,height,n/a,n/a,
        {1,5,0,0},
        {1,5,1,1},
        {1,5,0,0},
    //during the enemy act
        {1,5,1,1},
        {1,5,0,0},
    };
    //lv1
    levelHighConfig[1].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,5,0,0},
        {1,5,0,1},
    //during the enemy act
        {1,6,0,1},
        {1,5,1,0},
        {1,5,1,0},
        {1,6,0,1},
        {1,5,0,1},
    };
        //lv2
    levelHighConfig[2].levelData = new float[,]{
    //delay time,height,n/a,n/a,
        {0.6f,6,0,0},
        {1,6,0,1},
        {0.6f,5,0,1},
    //during the enemy act
        {1,5,1,0},
        {1,5,0,1},
        {0.6f,5,0,0},
        {1,5,1,1},
        {1,6,0,1},
        {1,5,1,0},
        {0.6f,5,0,1},
    };
    //lv3
    levelHighConfig[3].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{0.6f,6,0,0},
        {1,6,0,1},
        {0.6f,5,0,1},
    //during the enemy act
        {1,5,1,0},
        {1,5,0,1},
        {0.6f,5,0,0},
        {1,5,1,1},
        {1,6,0,1},
        {1,5,1,0},
        {0.6f,5,0,1},
        {1,5,1,0},
        {1,5,0,1},
        {0.6f,5,0,0},
        {1,5,1,1},
        {1,6,0,1},
    };
    //lv4
    levelHighConfig[4].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{0.4f,6,0,1},
        {0.6f,6,0,0},
        {1,6,1,0},
        {1,6,0,1},
        {0.5f,6,0,1},
        {0.7f,6,1,1},
        {1,6,0,0},
        {1,6,1,1},
        {0.5f,6,0,1},
        {1,7,1,1},
        {1,6,0,0},
        {0.6f,6,0,1},
    };
    //lv5
    levelHighConfig[5].levelData = new float[,]{
    //delay time,height,n/a,n/a,
    	{0.5f,7,0,1},
        {0.7f,7,1,1},
        {0.6f,6,0,1},
        {0.5f,7,1,1},
        {0.5f,6,0,1},
        {1,7,1,0},
        {1,6,0,1},

    };
    //lv6
    levelHighConfig[6].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{0.5f,7,1,0},
        {0.6f,7,0,1},
        {1,7,1,1},
        {1,7,0,1},
        {0.5f,7,1,1},
        {0.5f,7,1,0},
        {1,6,1,0},
        {0.6f,6,0,0},
        {1,7,1,1},
        {0.5f,7,1,0},

    };
    //lv7
    levelHighConfig[7].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,7,0,1},
        {1,7,0,1},
        {0.5f,7,1,1},
        {1,8,0,1},
        {0.3f,7,1,0},
        {0.4f,7,0,1},
        {0.7f,6,1,0},
        {1,6,1,1},
        {1,7,0,0},

    };
    //lv8
    levelHighConfig[8].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{0.3f,6,0,0},
        {0.6f,6,0,1},
        {0.4f,7,1,0},
        {0.5f,7,0,0},
        {0.6f,8,0,1},
        {0.4f,8,0,1},
        {1,7,1,1},
        {0.6f,7,1,0},
        {0.5f,8,0,0},
        {0.8f,7,1,1},
        {1,5,0,1},
        {0.6f,5,0,0},
    };
    //lv9
    levelHighConfig[9].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,8,1,1},
        {0.6f,8,0,0},
        {0.7f,7,0,0},
        {0.7f,7,1,1},
        {1,6,1,0},
        {1.4f,8,1,0},
        {0.5f,7,0,1},
        {0.6f,8,1,1},
        {0.5f,7,1,0},
        {0.5f,7,0,1},
        {1,8,1,1},
        {0.6f,7,0,1},
    };



    //perfect attack
    //lv0
    levelPerfectConfig[0].levelData = new float[,]{
    //delay time,height,n/a,n/a,
        {1,1,0,0},
        {1,1,0,1},
        {1,1,0,0},
    //during the enemy act
        {1,1,0,1},
        {1,1,1,0},
    };
    //lv1
    levelPerfectConfig[1].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,2,0,1},
        {1,1,1,0},
    //during the enemy act
        {1,2,0,1},
        {1,2,0,0},
        {1,1,1,0},
        {1,2,0,1},
        {0.5f,2,0,1},
    };
        //lv2
    levelPerfectConfig[2].levelData = new float[,]{
    //delay time,height,n/a,n/a,
        {2,1,1,1},
        {1,1,1,0},
        {0.6f,2,0,1},
    //during the enemy act
    	{1,1,0,1},
        {1,2,1,0},
        {0.7f,2,1,0},
        {1,1,0,0},
        {1,2,1,1},
        {1,1,0,0},
        {0.6f,2,1,1},
    };
    //lv3
    levelPerfectConfig[3].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,2,1,0},
        {0.4f,2,1,0},
        {0.5f,2,0,1},
        {1,2,0,1},
        {0.6f,2,0,1},
    //during the enemy act
        {1,2,1,1},
        {0.6f,2,1,0},
        {1,2,0,0},
        {0.6f,1,1,0},
        {1,2,1,1},
        {0.5f,2,1,0},
        {0.6f,2,1,1},
        {1,2,1,0},
        {0.6f,2,0,0},
        {1,2,1,0},
    };
    //lv4
    levelPerfectConfig[4].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,3,0,0},
        {1,3,0,0},
        {0.5f,2,0,0},
        {0.5f,2,0,0},
        {1,3,1,0},
        {0.5f,2,1,1},
        {0.5f,2,0,1},
        {0.6f,2,0,0},
        {1,2,1,0},
        {1,2,1,0},
        {0.5f,2,0,1},
        {0.5f,2,0,1},
    };
    //lv5
    levelPerfectConfig[5].levelData = new float[,]{
    //delay time,height,n/a,n/a,
    	{0.5f,3,1,0},
        {0.5f,3,1,1},
        {1,3,0,1},
        {0.5f,3,1,0},
        {0.6f,3,0,1},
        {0.7f,2,0,1},
        {0.8f,3,1,0},
        {0.8f,3,1,0},
        {1,2,0,1},
        {1,2,0,1},
        {0.5f,3,1,0},
        {0.5f,3,0,1},
        {1,3,0,0},

    };
    //lv6
    levelPerfectConfig[6].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{0.3f,2,0,1},
        {1,3,0,1},
        {0.5f,3,0,0},
        {1,2,1,0},
        {0.2f,2,0,1},
        {0.5f,4,1,0},
        {1,3,0,1},
        {1.5f,3,1,0},
        {0.5f,3,0,0},
        {0.5f,2,1,1},
        {1,3,0,1},
        {1,3,0,1},
        {1,3,1,1},
        {0.3f,3,1,1},

    };
    //lv7
    levelPerfectConfig[7].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,4,1,0},
        {1,3,1,1},
        {1,3,1,0},
        {0.6f,3,1,0},
        {0.6f,2,0,1},
        {0.6f,3,0,1},
        {0.6f,2,0,1},
        {0.6f,3,1,1},
        {0.6f,2,0,0},
        {1,3,0,0},
        {1,3,0,0},

        {0.6f,4,1,1},
        {1,3,0,1},
        {0.6f,3,0,1},
        {0.6f,3,1,0},

    };
    //lv8
    levelPerfectConfig[8].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{0.3f,2,0,0},
        {0.3f,2,1,1},
        {1,4,0,1},
        {0.5f,3,0,0},
        {1,3,1,1},
        {0.5f,3,1,0},
        {1,3,0,1},
        {0.5f,3,0,1},
        {1,3,1,0},
        {0.5f,3,1,1},
        {0.5f,3,0,0},
        {0.5f,3,1,0},
        {0.5f,3,1,1},
        {1,3,0,1},
        {1,3,1,0},
        {1,3,1,0},
    };
    //lv9
    levelPerfectConfig[9].levelData = new float[,]{
    //delay time,height,n/a,n/a,
     	{1,1,0,1},
        {1,1,1,0},
        {1,1,1,1},
        {1,1,0,0},
        {1,1,0,1},
        {1,4,0,1},
        {1,4,0,0},
        {1,4,1,0},
        {1,4,1,1},
        {0.5f,4,0,0},
        {0.5f,4,1,1},
        {0.5f,3,1,0},
        {0.5f,3,0,1},
        {0.3f,2,1,0},
        {0.3f,2,0,1},
        {1,2,0,1},
        {1,2,1,0},
    };
	}
	
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
