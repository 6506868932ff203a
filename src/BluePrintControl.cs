/*
 * Builds car body descriptions and blueprint samples from per-body-type hole data loaded from text
 * resources. The static fields act as shared caches. init fills totalHolesStringData and
 * carBodyInfoSample once per body type. initbluePrintSample later fills bluePrintSample and hands
 * the same objects to AssembleCenter. createCarBodyInfo puts three fixed hole positions first. It
 * then fills the remaining slots through createHole, using hole ids that setBodyHoleID draws at
 * random from a body type's hole groups.
 */
using UnityEngine;


/// <summary>
/// 蓝图的控制
/// 1.创建蓝图
/// 2.创建蓝图上的零件
/// </summary>

public partial class BluePrintControl
{
    /// <summary>
    /// Three entries, matching the three AssembleCenter.bluePrint slots filled in
    /// initbluePrintSample.
    /// </summary>
    public static BluePrint[] bluePrintSample = new BluePrint[3];
    /// <summary>
    /// Five entries, one per body type id 0 to 4 filled by init.
    /// </summary>
    public static CarBodyInfo[] carBodyInfoSample = new CarBodyInfo[5];
	
	/// <summary>
	/// Parsed hole rows keyed by body type id. The ContainsKey check in init means each key is
	/// loaded and its sample built only once.
	/// </summary>
	static public System.Collections.Generic.Dictionary<int, string[][]> totalHolesStringData = new System.Collections.Generic.Dictionary<int, string[][]>();


	/// <summary>
	/// Fixed five-hole variant. Slots 0 to 2 get fixed positions, and slots 3 and 4 are filled by
	/// createHole from the two given hole ids. The body is built with counts 5 holes, 2, 1 and 2.
	/// </summary>
	public static CarBodyInfo createCarBodyInfo(int bodyItemId0, int bodyType0, int stage, int bodyHolePosId1, int bodyHolePosId2){
		CarBodyInfo carBodyInfo=null;
		
		
		
		//读取挂孔坐标
		string[][] holesData = readholesStringData (bodyType0);
		
		//创建挂孔
		int totalHoleNum = 5;
		Vector3[] bodyHolesPos = new Vector3[totalHoleNum];
		bodyHolesPos [0] = new Vector3 (1.2f, 0f, 1.1f);
		bodyHolesPos [1] = new Vector3 (1.2f, 0f, -1.1f);
		bodyHolesPos [2] = new Vector3 (0f, 0.3f, 2.3f);
		
		Vector3[] bodyHolesRot = new Vector3[5];
		for (int i = 0; i < totalHoleNum; i++) {
			bodyHolesRot[i]=new Vector3(0,0,0);
		}
		
		
		// Entries 0 to 2 keep the int default of 0, and only slots 3 and 4 get a type from
		// createHole.
		int[]holeType=new int[totalHoleNum];
		createHole ((bodyType0),out bodyHolesPos [3],out bodyHolesRot [3], out holeType [3], bodyHolePosId1);
		createHole ((bodyType0), out bodyHolesPos [4],out bodyHolesRot[4],out holeType [4], bodyHolePosId2);
		
		//创建车身
		carBodyInfo = new CarBodyInfo (bodyItemId0, bodyType0, "0", 5, 2, 1, 2, 
		                               bodyHolesPos, bodyHolesRot, holeType);
		
		return carBodyInfo;
	}


	/// <summary>
	/// totalHoleNum must be at least 3 for the fixed slots, and bodyHolePosId1 needs at least
	/// totalHoleNum minus 3 entries. For example, 6 holes read ids [0], [1] and [2] into slots 3, 4
	/// and 5.
	/// </summary>
	public static CarBodyInfo createCarBodyInfo(int bodyItemId0, int bodyType0, int stage, int totalHoleNum, int wheelNum, int fittingNum, int weaponNum, int[] bodyHolePosId1){
		
		CarBodyInfo carBodyInfo=null;		

		string[][] holesData = readholesStringData (bodyType0);
		
		//创建挂孔
		Vector3[] bodyHolesPos = new Vector3[totalHoleNum];
		Vector3[] bodyHolesRot = new Vector3[totalHoleNum];
		int[]holeType=new int[totalHoleNum];
		for (int i = 0; i < totalHoleNum; i++) {
			bodyHolesPos[i]=new Vector3(0,0,0);
			bodyHolesRot[i]=new Vector3(0,0,0);
			holeType[i]=0;
		}

		bodyHolesPos[0] = new Vector3 (1.2f, 0f, 1.1f);
		bodyHolesPos[1] = new Vector3 (1.2f, 0f, -1.1f);
		bodyHolesPos[2] = new Vector3 (0f, 0.3f, 2.3f);

		// Slot i takes hole id i-3, so the id array lines up with the slots after the three fixed
		// ones.
		for (int i = 3; i < totalHoleNum; i++) {
			createHole ((bodyType0),out bodyHolesPos [i],out bodyHolesRot [i],out holeType [i], bodyHolePosId1[i-3]);
		}

		//创建车身
		carBodyInfo = new CarBodyInfo (bodyItemId0, bodyType0, "0", totalHoleNum, wheelNum, fittingNum, weaponNum,
		                               bodyHolesPos, bodyHolesRot, holeType);
		
		return carBodyInfo;
	}


	/// <summary>
	/// Returns weaponNum hole ids drawn with Random.Range, where the upper bound is exclusive. Ids
	/// are numbered across three consecutive groups whose sizes depend on the body type.
	/// </summary>
	public static int[] setBodyHoleID(int bodyTypeID, int weaponNum){
		int[] holeID = new int[weaponNum]; 
		int holeTypeNum=3;
		int[] typeHoleNum = new int[holeTypeNum];
		
		string bodyName = "tanKe";

		// An unmatched id keeps the all-zero counts, so every draw becomes Random.Range(0,0),
		// which returns 0.
		switch (bodyTypeID) {
			case (int)MyGameData.BodyType.tanke:{bodyName="tanKe";holeTypeNum=3;typeHoleNum=new int[holeTypeNum];typeHoleNum[0]=3;typeHoleNum[1]=5;typeHoleNum[2]=5;break;}
			case (int)MyGameData.BodyType.xiezi:{bodyName="xieZi";holeTypeNum=3;typeHoleNum=new int[holeTypeNum];typeHoleNum[0]=4;typeHoleNum[1]=4;typeHoleNum[2]=6;break;}
			case (int)MyGameData.BodyType.chanche:{bodyName="chanChe";holeTypeNum=3;typeHoleNum=new int[holeTypeNum];typeHoleNum[0]=7;typeHoleNum[1]=6;typeHoleNum[2]=6;break;}
			case (int)MyGameData.BodyType.feiji:{bodyName="feiJi";holeTypeNum=3;typeHoleNum=new int[holeTypeNum];typeHoleNum[0]=4;typeHoleNum[1]=3;typeHoleNum[2]=4;break;}
			case (int)MyGameData.BodyType.taitan:{bodyName="taiTan";holeTypeNum=3;typeHoleNum=new int[holeTypeNum];typeHoleNum[0]=4;typeHoleNum[1]=3;typeHoleNum[2]=4;break;}
			default:break;
		}
		
		
		// With tanke sizes 3, 5 and 5, the groups are ids 0-2, 3-7 and 8-12. One weapon may take
		// any id from 0 to 12.
		if (weaponNum == 1) {
			holeID[0]=Random.Range(0,typeHoleNum[0]+typeHoleNum[1]+typeHoleNum[2]);
		}else if (weaponNum == 2) {
			// Two weapons pick one of three group pairs, (first, third), (first, second) or
			// (second, third), and draw one id from each group, so the two ids never share a
			// group.
			int n=Random.Range(0,3);
			if(n==0){
				holeID[0]=Random.Range(0,typeHoleNum[0]);
				holeID[1]=Random.Range(typeHoleNum[0]+typeHoleNum[1],typeHoleNum[0]+typeHoleNum[1]+typeHoleNum[2]);
			}else if(n==1){
				holeID[0]=Random.Range(0,typeHoleNum[0]);
				holeID[1]=Random.Range(typeHoleNum[0],typeHoleNum[0]+typeHoleNum[1]);
			}else if(n==2){
				holeID[0]=Random.Range(typeHoleNum[0],typeHoleNum[0]+typeHoleNum[1]);
				holeID[1]=Random.Range(typeHoleNum[0]+typeHoleNum[1],typeHoleNum[0]+typeHoleNum[1]+typeHoleNum[2]);
			}
		}else if (weaponNum == 3) {
			// Three weapons take one id from each group in order. For any other weaponNum the
			// array keeps its default zeros.
			holeID[0]=Random.Range(0,typeHoleNum[0]);
			holeID[1]=Random.Range(typeHoleNum[0],typeHoleNum[0]+typeHoleNum[1]);
			holeID[2]=Random.Range(typeHoleNum[0]+typeHoleNum[1],typeHoleNum[0]+typeHoleNum[1]+typeHoleNum[2]);
		}
		for (int i=0; i<holeID.Length; i++) {
			Debug.Log(i+": "+holeID[i]);
		}
		return holeID;
	}

    public static BluePrint creatBluePrint()
    {
        BluePrint bluePrint = null;
        return bluePrint;
    }

	/// <summary>
	/// Walks body types 0 to 4. It caches each type's hole rows and builds a sample body with 6
	/// holes, 2, 1 and 3 counts, using three random hole ids from setBodyHoleID.
	/// </summary>
	public static void init(){
		for (int i = 0; i<5; i++) {
			if(!totalHolesStringData.ContainsKey(i)){
				totalHolesStringData.Add(i,readholesStringData(i));
				carBodyInfoSample[i] = createCarBodyInfo(0, i, 0, 6, 2, 1, 3, setBodyHoleID(i, 3));
			}
		}
	}
    /// <summary>
    /// 不同大小车型的蓝图Sample
    /// </summary>
    public static void initbluePrintSample()
    {

        // Needs at least one entry in the player's car body list. Slot 0 is built from that body
        // and given the (0,0), (1,1), (3,0), (4,1) and (5,2) setItemID pairs.
        bluePrintSample[0] = new BluePrint(MyGameData.playerItemManager.playerCarBodyInfoList[0]);
        bluePrintSample[0].setItemID(0, 0);
        bluePrintSample[0].setItemID(1, 1);
        bluePrintSample[0].setItemID(3, 0);
        bluePrintSample[0].setItemID(4, 1);
        bluePrintSample[0].setItemID(5, 2);
        
        bluePrintSample[1] = new BluePrint("empty");
        bluePrintSample[2] = new BluePrint("empty");
        // AssembleCenter.bluePrint receives references, not copies, so later edits through either
        // array show up in both.
        for (int i = 0; i < 3; i++)
        {
            AssembleCenter.bluePrint[i] = bluePrintSample[i];
        }
    }

	/// <summary>
	/// Loads "data/body/&lt;name&gt;" as a TextAsset. An unknown id falls back to "chanChe".
	/// </summary>
	public static string[][] readholesStringData(int id)
	{
		string fielAdress="chanChe";
		
		switch (id) {
		case (int)MyGameData.BodyType.chanche: { fielAdress="chanChe";break;}
		case (int)MyGameData.BodyType.feiji:   { fielAdress="feiJi"	 ;break;}
		case (int)MyGameData.BodyType.taitan:  { fielAdress="taiTan" ;break;}
		case (int)MyGameData.BodyType.tanke:   { fielAdress="tanKe"	 ;break;}
		case (int)MyGameData.BodyType.xiezi:   { fielAdress="xieZi"	 ;break;}
		default:break;
		}


		TextAsset holedataa = (TextAsset)Resources.Load ("data/body/" + fielAdress, typeof(TextAsset));
		
		// Splitting on '\r' only means that, for "a@b\r\nc@d\r", the rows are "a@b" and "\nc@d".
		// The text after the last '\r' is dropped by the Length-1 bound, and each row is then
		// split on '@'.
		string[] holesmess = holedataa.text.Split (new char[]{'\r'});
		string[][] holedata = new string[holesmess.Length-1][];
		for (int i = 0; i<holesmess.Length-1; i++) {
			holedata[i]=holesmess[i].Split(new char[]{'@'});
		}
		return holedata;
	}
}
