/*
 * Builds the symbol layout for one spin of a slot-style reel display from a fixed table of winning
 * combinations. Start fills jackPotInfoLists through makeJackPotClass; each row has a
 * one-character code and 16 symbol ids that form four alternative four-symbol layouts, and any
 * random filler cells in them are drawn once, during Start. For each spin, setMixing can shuffle
 * the three reel codes of a result string, and GetReelArray starts from a random filler card from
 * getRandomCard. GetReelArray then overwrites each of the three four-cell groups (indices 2-5, 6-9
 * and 10-13) with one layout of the row whose code sits in that group's character. Until Start has
 * run, every row is null and no code matches.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class STReelResultCode : MonoBehaviour {

	#region 참조 변수를 설정함

	/// <summary>
	/// Not serialized, so the Inspector never sets it and other code must assign it. GetReelArray
	/// reads it only when the result string is empty; there, Event forces cell 0 to 2.
	/// </summary>
	[System.NonSerialized]
	public STGameMode gameMode;
	/// <summary>
	/// Indexed by table row and filled in Start; rows 62-64 stay empty, and isCodeOut and getReelItemClass pass over them.
	/// </summary>
	jackPotInfo[] jackPotInfoLists = new jackPotInfo[65];
	
	#endregion


	// Use this for initialization
	void Start () {

		// Arguments are code, duplicate, isbonus, bonusbadang, itemid, itemCt, title, position, then
		// ck1-ck4 for a fixed layout. Codes are single characters matched against result-code
		// characters.
		jackPotInfoLists[0] = this.makeJackPotClass("1",1,0,0,0,1,"체리1개",0,0,0,0,0);
		// itemid 0 is not 4, 5 or 6, so makeJackPotClass gives this itemCt 2 row two 0s, one bar
		// from group 3 and one group-1 filler per variant. For example, variant 0 is 0, 0, bar,
		// filler.
		jackPotInfoLists[1] = this.makeJackPotClass("2",2,0,0,0,2,"체리2개",0,0,0,0,0);
		jackPotInfoLists[2] = this.makeJackPotClass("3",10,0,0,0,3,"체리3개",0,0,0,0,0);
		jackPotInfoLists[3] = this.makeJackPotClass("4",20,0,0,0,4,"체리4개",0,0,0,0,0);

		// Rows 4-9 (itemid 1-3) with itemCt 3 reach the final else of the itemCt 3 block: three
		// copies of the id plus one group-3 bar. With itemCt 4, the layout is the id four times.
		jackPotInfoLists[4] = this.makeJackPotClass("5",10,0,0,1,3,"망고3개",0,0,0,0,0);
		jackPotInfoLists[5] = this.makeJackPotClass("6",20,0,0,1,4,"망고4개",0,0,0,0,0);

		jackPotInfoLists[6] = this.makeJackPotClass("7",10,0,0,2,3,"오렌지3개",0,0,0,0,0);
		jackPotInfoLists[7] = this.makeJackPotClass("8",20,0,0,2,4,"오렌지4개",0,0,0,0,0);

		jackPotInfoLists[8] = this.makeJackPotClass("9",20,0,0,3,3,"종3개",0,0,0,0,0);
		jackPotInfoLists[9] = this.makeJackPotClass("A",50,0,0,3,4,"종4개",0,0,0,0,0);

		// Rows 10-18 (itemid 4-6) use their own itemCt 2 and 3 layouts, whose fillers come only
		// from group 1 or group 3. Those fillers never add a second symbol in the 4-6 range.
		jackPotInfoLists[10] = this.makeJackPotClass("B",1,0,0,4,2,"세븐2개",0,0,0,0,0);
		jackPotInfoLists[11] = this.makeJackPotClass("C",20,1,2,4,3,"세븐3개",0,0,0,0,0);
		jackPotInfoLists[12] = this.makeJackPotClass("D",200,0,0,4,4,"세븐4개",0,0,0,0,0);

		jackPotInfoLists[13] = this.makeJackPotClass("E",1,0,0,5,2,"스타2개",0,0,0,0,0);
		jackPotInfoLists[14] = this.makeJackPotClass("F",20,1,3,5,3,"스타3개",0,0,0,0,0);
		jackPotInfoLists[15] = this.makeJackPotClass("G",200,0,0,5,4,"스타4개",0,0,0,0,0);

		jackPotInfoLists[16] = this.makeJackPotClass("H",1,0,0,6,2,"타켓2개",0,0,0,0,0);
		jackPotInfoLists[17] = this.makeJackPotClass("I",20,1,5,6,3,"타켓3개",0,0,0,0,0);
		jackPotInfoLists[18] = this.makeJackPotClass("J",200,0,0,6,4,"타켓4개",0,0,0,0,0);

		// itemid 7-9 with itemCt 3 gives three identical bars plus one group-1 filler. itemid 10
		// (rows Q and R) gets mixed 7/8/9 layouts instead of one repeated id.
		jackPotInfoLists[19] = this.makeJackPotClass("K",50,0,0,7,3,"1바3개",0,0,0,0,0);
		jackPotInfoLists[20] = this.makeJackPotClass("L",250,0,0,7,4,"1바4개",0,0,0,0,0);

		jackPotInfoLists[21] = this.makeJackPotClass("M",100,0,0,8,3,"2바3개",0,0,0,0,0);
		jackPotInfoLists[22] = this.makeJackPotClass("N",500,0,0,8,4,"2바4개",0,0,0,0,0);

		jackPotInfoLists[23] = this.makeJackPotClass("O",150,0,0,9,3,"3바3개",0,0,0,0,0);
		jackPotInfoLists[24] = this.makeJackPotClass("P",750,0,0,9,4,"3바4개",0,0,0,0,0);

		jackPotInfoLists[25] = this.makeJackPotClass("Q",5,0,0,10,3,"잡바3개",0,0,0,0,0);
		jackPotInfoLists[26] = this.makeJackPotClass("R",20,0,0,10,4,"잡바4개",0,0,0,0,0);

		// Position 1 makes all four variants 9, 4, 5, 6, so this code shows the same four cells on
		// every spin.
		jackPotInfoLists[27] = this.makeJackPotClass("S",500,0,0,11,4,"37별타",1,9,4,5,6);

		// Each pair shares itemid and layout and differs only in code and position (3 versus 2).
		// isCodeOut reports only the position 3 row.
		jackPotInfoLists[28] = this.makeJackPotClass("a", 3, 0, 0, 12, 4, "체리속 세븐",3,0,4,4,0);
		// The twin codes are single Roman-numeral characters, which fit one UTF-16 char each, so
		// Substring(i, 1) in GetReelArray reads them whole.
		jackPotInfoLists[29] = this.makeJackPotClass("ⅰ", 3, 0, 0, 12, 4, "체리속 세븐",2,0,4,4,0);

		jackPotInfoLists[30] = this.makeJackPotClass("b", 3, 0, 0, 13, 4, "체리속 스타",3,0,5,5,0);
		jackPotInfoLists[31] = this.makeJackPotClass("ⅱ", 3, 0, 0, 13, 4, "체리속 스타",2,0,5,5,0);

		jackPotInfoLists[32] = this.makeJackPotClass("c", 3, 0, 0, 14, 4, "체리속 타켓 ",3,0,6,6,0);
		jackPotInfoLists[33] = this.makeJackPotClass("ⅲ", 3, 0, 0, 14, 4, "체리속 타켓 ",2,0,6,6,0);

		jackPotInfoLists[34] = this.makeJackPotClass("d", 1, 0, 0, 15, 4, "37타체",3,9,4,6,0);
		jackPotInfoLists[35] = this.makeJackPotClass("ⅳ", 1, 0, 0, 15, 4, "37타체",2,9,4,6,0);

		jackPotInfoLists[36] = this.makeJackPotClass("e", 6, 0, 0, 16, 4, "체리123",3,0,7,8,9);
		jackPotInfoLists[37] = this.makeJackPotClass("ⅴ", 6, 0, 0, 16, 4, "체리123",2,0,7,8,9);
		
		// Rows 38-49 share a title but each pair has its own itemid (17-22) and fixed cells
		// pairing two of 4-6. For example, f is 4, 4, 5, 5 and j is 6, 6, 4, 4.
		jackPotInfoLists[38] = this.makeJackPotClass("f", 2, 0, 0, 17, 4, "칼라또이또이",3,4,4,5,5);
		jackPotInfoLists[39] = this.makeJackPotClass("ⅵ", 2, 0, 0, 17, 4, "칼라또이또이",2,4,4,5,5);

		jackPotInfoLists[40] = this.makeJackPotClass("g", 2, 0, 0, 18, 4, "칼라또이또이",3,4,4,6,6);
		jackPotInfoLists[41] = this.makeJackPotClass("ⅶ", 2, 0, 0, 18, 4, "칼라또이또이",2,4,4,6,6);

		jackPotInfoLists[42] = this.makeJackPotClass("h", 2, 0, 0, 19, 4, "칼라또이또이",3,5,5,4,4);
		jackPotInfoLists[43] = this.makeJackPotClass("ⅷ", 2, 0, 0, 19, 4, "칼라또이또이",2,5,5,4,4);

		jackPotInfoLists[44] = this.makeJackPotClass("i", 2, 0, 0, 20, 4, "칼라또이또이",3,5,5,6,6);
		jackPotInfoLists[45] = this.makeJackPotClass("ⅸ", 2, 0, 0, 20, 4, "칼라또이또이",2,5,5,6,6);

		jackPotInfoLists[46] = this.makeJackPotClass("j", 2, 0, 0, 21, 4, "칼라또이또이",3,6,6,4,4);
		jackPotInfoLists[47] = this.makeJackPotClass("ⅹ", 2, 0, 0, 21, 4, "칼라또이또이",2,6,6,4,4);

		jackPotInfoLists[48] = this.makeJackPotClass("k", 2, 0, 0, 22, 4, "칼라또이또이",3,6,6,5,5);
		jackPotInfoLists[49] = this.makeJackPotClass("Ⅰ", 2, 0, 0, 22, 4, "칼라또이또이",2,6,6,5,5);

		jackPotInfoLists[50] = this.makeJackPotClass("l", 2, 0, 0, 23, 4, "체리속 바1",3,0,7,7,0);
		jackPotInfoLists[51] = this.makeJackPotClass("Ⅱ", 2, 0, 0, 23, 4, "체리속 바1",2,0,7,7,0);

		jackPotInfoLists[52] = this.makeJackPotClass("m", 2, 0, 0, 24, 4, "체리속 바2",3,0,8,8,0);
		jackPotInfoLists[53] = this.makeJackPotClass("Ⅲ", 2, 0, 0, 24, 4, "체리속 바2",2,0,8,8,0);

		jackPotInfoLists[54] = this.makeJackPotClass("n", 2, 0, 0, 25, 4, "체리속 바3",3,0,9,9,0);
		jackPotInfoLists[55] = this.makeJackPotClass("Ⅳ", 2, 0, 0, 25, 4, "체리속 바3",2,0,9,9,0);

		// These six rows have no position 2 twin. Every one has position 3, so isCodeOut reports
		// each of their codes.
		jackPotInfoLists[56] = this.makeJackPotClass("o", 20, 0, 0, 26, 4, "바 또이또이",3,7,7,8,8);
		jackPotInfoLists[57] = this.makeJackPotClass("p", 20, 0, 0, 27, 4, "바 또이또이",3,7,7,9,9);
		jackPotInfoLists[58] = this.makeJackPotClass("q", 20, 0, 0, 28, 4, "바 또이또이",3,8,8,7,7);
		jackPotInfoLists[59] = this.makeJackPotClass("r", 20, 0, 0, 29, 4, "바 또이또이",3,8,8,9,9);
		jackPotInfoLists[60] = this.makeJackPotClass("s", 20, 0, 0, 30, 4, "바 또이또이",3,9,9,7,7);
		jackPotInfoLists[61] = this.makeJackPotClass("t", 20, 0, 0, 31, 4, "바 또이또이",3,9,9,8,8);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Maps a group number to a random symbol id: group 1 gives 1-3, group 2 gives 4-6, and group 3
	/// gives 7-9, because Random.Range with ints excludes its upper bound. Any other group returns
	/// 0, the itemid of the 체리 rows.
	/// </summary>
	int getItemGroup(int group){
		int rndid = 0;
		if(group == 1){
			rndid = UnityEngine.Random.Range(1,4);
		}else if(group == 2){
			rndid = UnityEngine.Random.Range(4,7); 
		}else if(group == 3){
			rndid = UnityEngine.Random.Range(7,10); 
		}
		return rndid;
	}

	#region 직품 클래스를 만든다.
	/// <summary>
	/// Packs one table row. itemRandom holds four alternative 4-symbol layouts that show the
	/// combination, and one is chosen per spin. When position is above 0,
	/// ck1-ck4 give a fixed layout repeated in all four variants.
	/// </summary>
	jackPotInfo makeJackPotClass(string code,int duplicate,int isbonus,int bonusbadang,int itemid,int itemCt,string title,int position,int ck1,int ck2,int ck3,int ck4){
		jackPotInfo j = new jackPotInfo();
		// 16 cells hold four variants of four symbols each. Variant v occupies v*4 to v*4+3, which
		// is exactly how GetReelArray reads it.
		int[] itemrandom = new int[16];
		j.code = code;
		j.duplicate = duplicate;
		j.isbonus = isbonus;
		j.bonusbadang = bonusbadang;
		j.itemId = itemid;
		j.itemCt = itemCt;
		j.title = title;
		j.position = position;

		// position takes precedence over itemCt and itemid for the layout. Rows such as "a", which
		// also has itemCt 4, therefore show only ck1-ck4.
		if(position > 0){
			itemrandom[0] = ck1;
			itemrandom[1] = ck2;
			itemrandom[2] = ck3;
			itemrandom[3] = ck4;
			
			itemrandom[4] = ck1;
			itemrandom[5] = ck2;
			itemrandom[6] = ck3;
			itemrandom[7] = ck4;
			
			itemrandom[8] = ck1;
			itemrandom[9] = ck2;
			itemrandom[10] = ck3;
			itemrandom[11] = ck4;
			
			itemrandom[12] = ck1;
			itemrandom[13] = ck2;
			itemrandom[14] = ck3;
			itemrandom[15] = ck4;
			
		}
		else	if(itemCt == 4){
			// Row R (itemid 10, itemCt 4) gets four fixed mixed-bar layouts with no random cell.
			// Variants 0 and 2 are identical: 7, 9, 7, 8.
			if(itemid == 10){		//잡바이면
				itemrandom[0] = 7;
				itemrandom[1] = 9;
				itemrandom[2] = 7;
				itemrandom[3] = 8;
				
				itemrandom[4] = 8;
				itemrandom[5] = 7;
				itemrandom[6] = 9;
				itemrandom[7] = 8;
				
				itemrandom[8] = 7;
				itemrandom[9] = 9;
				itemrandom[10] = 7;
				itemrandom[11] = 8;
				
				itemrandom[12] = 7;
				itemrandom[13] = 8;
				itemrandom[14] = 8;
				itemrandom[15] = 9;
				
			}else{
				itemrandom[0] = itemid;
				itemrandom[1] = itemid;
				itemrandom[2] = itemid;
				itemrandom[3] = itemid;
				
				itemrandom[4] = itemid;
				itemrandom[5] = itemid;
				itemrandom[6] = itemid;
				itemrandom[7] = itemid;
				
				itemrandom[8] = itemid;
				itemrandom[9] = itemid;
				itemrandom[10] = itemid;
				itemrandom[11] = itemid;
				
				itemrandom[12] = itemid;
				itemrandom[13] = itemid;
				itemrandom[14] = itemid;
				itemrandom[15] = itemid;
			}
		}else	if(itemCt == 2){
			// Two of a 4-6 symbol are padded with group-1 fruit, plus a group-3 bar in variants 2
			// and 3. For example, variant 2 of row B is filler, bar, 4, 4.
			if(itemid == 4 || itemid == 5 || itemid == 6){		//세븐,스타,타겟이면
				itemrandom[0] = itemid;
				itemrandom[1] = itemid;
				itemrandom[2] = getItemGroup(1);
				itemrandom[3] = getItemGroup(1);
				
				itemrandom[4] = itemid;
				itemrandom[5] = getItemGroup(1);
				itemrandom[6] = itemid;
				itemrandom[7] = getItemGroup(1);
				
				itemrandom[8] = getItemGroup(1);
				itemrandom[9] = getItemGroup(3);
				itemrandom[10] = itemid;
				itemrandom[11] = itemid;
				
				itemrandom[12] = itemid;
				itemrandom[13] = getItemGroup(1);
				itemrandom[14] = itemid;
				itemrandom[15] = getItemGroup(3);
			}
			else{
				itemrandom[0] = itemid;
				itemrandom[1] = itemid;
				itemrandom[2] = getItemGroup(3);
				itemrandom[3] = getItemGroup(1);
				
				itemrandom[4] = itemid;
				itemrandom[5] = itemid;
				itemrandom[6] = getItemGroup(3);
				itemrandom[7] = getItemGroup(1);
				
				itemrandom[8] = getItemGroup(3);
				itemrandom[9] = getItemGroup(1);
				itemrandom[10] = itemid;
				itemrandom[11] = itemid;
				
				itemrandom[12] = getItemGroup(3);
				itemrandom[13] = getItemGroup(1);
				itemrandom[14] = itemid;
				itemrandom[15] = itemid;
			}
		}else	if(itemCt == 3){
			// Each variant has exactly one group-1 filler, and it moves from cell 0 to cell 3
			// across the four variants.
			if(itemid == 4 || itemid == 5 || itemid == 6){		//세븐,스타,타겟이면
				itemrandom[0] = getItemGroup(1);
				itemrandom[1] = itemid;
				itemrandom[2] = itemid;
				itemrandom[3] = itemid;
				
				itemrandom[4] = itemid;
				itemrandom[5] = getItemGroup(1);
				itemrandom[6] = itemid;
				itemrandom[7] = itemid;
				
				itemrandom[8] = itemid;
				itemrandom[9] = itemid;
				itemrandom[10] = getItemGroup(1);
				itemrandom[11] = itemid;
				
				itemrandom[12] = itemid;
				itemrandom[13] = itemid;
				itemrandom[14] = itemid;
				itemrandom[15] = getItemGroup(1);
			}
			else if(itemid == 10){		//잡바이면
				itemrandom[0] = 7;
				itemrandom[1] = 9;
				itemrandom[2] = 7;
				itemrandom[3] = getItemGroup(1);
				
				itemrandom[4] = 8;
				itemrandom[5] = 7;
				itemrandom[6] = 9;
				itemrandom[7] = getItemGroup(1);
				
				itemrandom[8] = getItemGroup(1);
				itemrandom[9] = 7;
				itemrandom[10] = 7;
				itemrandom[11] = 8;
				
				itemrandom[12] = getItemGroup(1);
				itemrandom[13] = 8;
				itemrandom[14] = 8;
				itemrandom[15] = 9;
			}
			else if(itemid == 7 || itemid == 8 || itemid == 9){		//바면
				itemrandom[0] = itemid;
				itemrandom[1] = itemid;
				itemrandom[2] = itemid;
				itemrandom[3] = getItemGroup(1);
				
				itemrandom[4] = itemid;
				itemrandom[5] = itemid;
				itemrandom[6] = itemid;
				itemrandom[7] = getItemGroup(1);
				
				itemrandom[8] = getItemGroup(1);
				itemrandom[9] = itemid;
				itemrandom[10] = itemid;
				itemrandom[11] = itemid;
				
				itemrandom[12] = getItemGroup(1);
				itemrandom[13] = itemid;
				itemrandom[14] = itemid;
				itemrandom[15] = itemid;
			}
			else{
				// Reached by itemid 0-3 (rows 2, 4, 6 and 8). The one non-matching cell is a bar
				// from group 3, so the filler never repeats the fruit id.
				itemrandom[0] = itemid;
				itemrandom[1] = itemid;
				itemrandom[2] = itemid;
				itemrandom[3] = getItemGroup(3);
				
				itemrandom[4] = itemid;
				itemrandom[5] = itemid;
				itemrandom[6] = itemid;
				itemrandom[7] = getItemGroup(3);
				
				itemrandom[8] = getItemGroup(3);
				itemrandom[9] = itemid;
				itemrandom[10] = itemid;
				itemrandom[11] = itemid;
				
				itemrandom[12] = getItemGroup(3);
				itemrandom[13] = itemid;
				itemrandom[14] = itemid;
				itemrandom[15] = itemid;
			}
		}else	if(itemCt == 1){		///1개면
			itemrandom[0] = itemid;
			itemrandom[1] = getItemGroup(2);
			itemrandom[2] = getItemGroup(1);
			itemrandom[3] = getItemGroup(1);
			
			itemrandom[4] = itemid;
			itemrandom[5] = getItemGroup(1);
			itemrandom[6] = getItemGroup(2);
			itemrandom[7] = getItemGroup(1);
			
			itemrandom[8] = getItemGroup(1);
			itemrandom[9] = getItemGroup(2);
			itemrandom[10] = getItemGroup(1);
			itemrandom[11] = itemid;
			
			itemrandom[12] = getItemGroup(1);
			itemrandom[13] = getItemGroup(2);
			itemrandom[14] = getItemGroup(1);
			itemrandom[15] = itemid;
		}	
		// With position 0 and an itemCt outside 1-4, no branch runs and all 16 cells stay 0. The
		// fillers are drawn here, so a row's variants do not change after Start.
		j.itemRandom = itemrandom;
		return j;
	}
	#endregion


	/// <summary>
	/// Returns a 15-cell card whose cells 2-13 are filled in one of ten hand-made patterns, chosen
	/// by rndidx. In these patterns, 0 marks a cell showing the 체리 itemid and the other cells come
	/// from getItemGroup.
	/// </summary>
	int[] getRandomCard(){
		int[] ret;
		// k shifts every pattern index by two, so pattern cell 0 lands at card cell 2. The three
		// groups of four therefore match the ranges that GetReelArray overwrites.
		int k = 2;
		ret = new int[15];
		// rndidx is 0-92. Pattern weights are 11 for the first branch, 10 each for the next six,
		// then 15, then 5, and only 2 for the last branch (91 and 92).
		int rndidx = UnityEngine.Random.Range(0,93);
		if(rndidx <= 10){
			ret[0+k] = getItemGroup(1);
			ret[1+k] = getItemGroup(2);
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(3);
			ret[4+k] = getItemGroup(1); 
			ret[5+k] = getItemGroup(1);
			
			ret[6+k] = 0;
			ret[7+k] = getItemGroup(1);
			ret[8+k] = getItemGroup(1);
			
			ret[9+k] = getItemGroup(1);
			ret[10+k] = getItemGroup(2);
			ret[11+k] = getItemGroup(1);
			
			// Pattern cells 0, 4 and 8 are the first column of the three groups. If all three are
			// equal (1 chance in 9, since each is 1-3), the middle cell is rerolled until it
			// differs.
			if(ret[0+k] == ret[4+k] && ret[0+k] == ret[8+k]){
				while(ret[0+k] == ret[4+k]){
					ret[4+k] = getItemGroup(1);
				}
			}
		}
		else	if(rndidx <= 20){
			ret[0+k] = getItemGroup(1);
			ret[1+k] = 0;
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(3);
			ret[4+k] = getItemGroup(2);
			ret[5+k] = getItemGroup(1);
			
			ret[6+k] = 0;
			ret[7+k] = getItemGroup(1);
			ret[8+k] = getItemGroup(1);
			
			ret[9+k] = getItemGroup(2);
			ret[10+k] = getItemGroup(1);  
			ret[11+k] = getItemGroup(1);
		}
		else if(rndidx <= 30){
			ret[0+k] = getItemGroup(1);
			ret[1+k] = getItemGroup(2);
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(1);
			ret[4+k] = getItemGroup(1);
			ret[5+k] = 0;
			
			ret[6+k] = getItemGroup(1);
			ret[7+k] = getItemGroup(1);
			
			// A coin flip swaps which of pattern cells 8 and 10 gets a bar and which gets a
			// group-2 symbol; cell 9 stays 0.
			if(UnityEngine.Random.Range(0,2) == 1){
				ret[8+k] = getItemGroup(3);
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(2);
			}
			else{
				ret[8+k] = getItemGroup(2);
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(3);
			}
			
			ret[11+k] = getItemGroup(1);
			
			// Same column rule for pattern cells 3, 7 and 11, the last column. Rerolling only cell
			// 7 keeps the other two groups unchanged.
			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
		}
		else if(rndidx <= 40){
			ret[0+k] = getItemGroup(3);
			ret[1+k] = getItemGroup(2);
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(1);
			ret[4+k] = getItemGroup(1);
			ret[5+k] = getItemGroup(1);
			
			ret[6+k] = 0;
			ret[7+k] = getItemGroup(1);
			ret[8+k] = getItemGroup(2);
			
			ret[9+k] = getItemGroup(1);
			ret[10+k] = getItemGroup(3);
			ret[11+k] = getItemGroup(1);
			
			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
		}
		else if(rndidx <= 50){
			ret[0+k] = getItemGroup(1);
			ret[1+k] = 0;
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(1);
			ret[4+k] = getItemGroup(1);
			ret[5+k] = getItemGroup(1);
			
			ret[6+k] = getItemGroup(2);
			ret[7+k] = getItemGroup(1);
			ret[8+k] = getItemGroup(1);
			
			ret[9+k] = getItemGroup(1);
			ret[10+k] = 0;
			ret[11+k] = getItemGroup(1);
			
			if(ret[0+k] == ret[4+k] && ret[0+k] == ret[8+k]){
				while(ret[0+k] == ret[4+k]){
					ret[4+k] = getItemGroup(1);
				}
			}
			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
		}
		else if(rndidx <= 60){	
			ret[0+k] = getItemGroup(1);
			ret[1+k] = getItemGroup(2);
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(1);
			ret[4+k] = getItemGroup(3);
			ret[5+k] = getItemGroup(1);
			ret[6+k] = getItemGroup(2);
			
			ret[7+k] = getItemGroup(1);
			ret[8+k] = getItemGroup(1);
			ret[9+k] = getItemGroup(2);
			
			ret[10+k] = getItemGroup(1);
			ret[11+k] = getItemGroup(1);

			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
		}
		else if(rndidx <= 70){
			ret[0+k] = getItemGroup(1);
			ret[1+k] = 0;
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(1);
			ret[4+k] = getItemGroup(2);
			ret[5+k] = getItemGroup(2);
			ret[6+k] = getItemGroup(1);
			
			ret[7+k] = getItemGroup(1);
			ret[8+k] = getItemGroup(1);
			ret[9+k] = getItemGroup(1);
			
			ret[10+k] = 0;
			ret[11+k] = getItemGroup(2);

			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
			// Pattern cells 4 and 5 are both drawn from group 2. Cell 5 is rerolled until the two
			// differ, so this layout never shows two equal 4-6 symbols side by side there.
			if(ret[4+k] == ret[5+k]){
				while(ret[4+k] == ret[5+k]){
					ret[5+k] = getItemGroup(2);
				}
			}
		}
		else if(rndidx <= 85){
			ret[0+k] = getItemGroup(1);
			ret[1+k] = 0;
			ret[2+k] = getItemGroup(1);
			
			ret[3+k] = getItemGroup(1);
			// Picks one of two arrangements for pattern cells 4-6, each with one group-2 symbol
			// and two bars.
			if(UnityEngine.Random.Range(0,2) == 1){
				ret[4+k] = getItemGroup(2);
				ret[5+k] = getItemGroup(3);
				ret[6+k] = getItemGroup(3);
				ret[7+k] = getItemGroup(1);
			}
			else{
				ret[4+k] = getItemGroup(3);
				ret[5+k] = getItemGroup(2);
				ret[6+k] = getItemGroup(3);
				ret[7+k] = getItemGroup(1);
			}
			ret[8+k] = getItemGroup(1); 
			ret[9+k] = getItemGroup(1);

			ret[10+k] = 0;
			ret[11+k] = getItemGroup(1);
			
			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
		}
		else if(rndidx <= 90){
			if(UnityEngine.Random.Range(0,2) == 1){
				ret[0+k] = getItemGroup(1);
				ret[1+k] = 0;
				ret[2+k] = getItemGroup(2);
				ret[3+k] = getItemGroup(1);
				
				ret[4+k] = getItemGroup(2);
				ret[5+k] = getItemGroup(3);
				ret[6+k] = getItemGroup(1);
				ret[7+k] = getItemGroup(1);
			}
			else{
				ret[0+k] = getItemGroup(1);
				ret[1+k] = getItemGroup(1);
				ret[2+k] = getItemGroup(2);
				ret[3+k] = getItemGroup(1);
				
				ret[4+k] = getItemGroup(2);
				ret[5+k] = getItemGroup(3);
				ret[6+k] = 0;
				ret[7+k] = getItemGroup(1);
			}
			ret[8+k] = getItemGroup(1);
			ret[9+k] = 0;
			ret[10+k] = getItemGroup(1);
			ret[11+k] = getItemGroup(1);

			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}
		}
		else if(rndidx <= 100){
			// Only rndidx 91 and 92 reach this branch. rndv then picks one of five layouts with
			// equal chance, and the column check below applies to all five.
			int rndv = UnityEngine.Random.Range(0,5);
			if(rndv == 0){
				ret[0+k] = getItemGroup(3);
				ret[1+k] = getItemGroup(3);
				ret[2+k] = getItemGroup(1);
				
				ret[3+k] = getItemGroup(1);
				ret[4+k] = getItemGroup(1);
				ret[5+k] = 0;
				
				ret[6+k] = getItemGroup(3);
				ret[7+k] = getItemGroup(1);
				ret[8+k] = getItemGroup(1);
				
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(1);
				ret[11+k] = getItemGroup(1);
			}
			else if(rndv == 1){
				ret[0+k] = getItemGroup(1);
				ret[1+k] = 0;
				ret[2+k] = getItemGroup(3);
				
				ret[3+k] = getItemGroup(3);
				ret[4+k] = getItemGroup(2);
				ret[5+k] = getItemGroup(3);
				
				ret[6+k] = getItemGroup(1);
				ret[7+k] = getItemGroup(1);
				ret[8+k] = getItemGroup(1);
				
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(1);
				ret[11+k] = getItemGroup(1);
			}
			else if(rndv == 2){
				ret[0+k] = getItemGroup(1);
				ret[1+k] = getItemGroup(3);
				ret[2+k] = getItemGroup(3);
				
				ret[3+k] = getItemGroup(1);
				ret[4+k] = getItemGroup(3);
				ret[5+k] = getItemGroup(1);
				
				ret[6+k] = getItemGroup(3);
				ret[7+k] = getItemGroup(2);
				ret[8+k] = getItemGroup(1);
				
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(1);
				ret[11+k] = getItemGroup(1);
			}
			else if(rndv == 3){
				ret[0+k] = getItemGroup(1);
				ret[1+k] = 0;
				ret[2+k] = getItemGroup(1);
				
				ret[3+k] = getItemGroup(1);
				ret[4+k] = getItemGroup(1);
				ret[5+k] = getItemGroup(3);
				
				ret[6+k] = getItemGroup(1);
				ret[7+k] = getItemGroup(1);
				ret[8+k] = getItemGroup(3);
				
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(3);
				ret[11+k] = getItemGroup(1);
			}
			else if(rndv == 4){
				ret[0+k] = getItemGroup(1);
				ret[1+k] = 0;
				ret[2+k] = getItemGroup(1);
				
				ret[3+k] = getItemGroup(1);
				ret[4+k] = getItemGroup(2);
				ret[5+k] = getItemGroup(3);
				
				ret[6+k] = getItemGroup(1);
				ret[7+k] = getItemGroup(1);
				ret[8+k] = getItemGroup(1);
				
				ret[9+k] = 0;
				ret[10+k] = getItemGroup(3);
				ret[11+k] = getItemGroup(3);
			}

			if(ret[3+k] == ret[7+k] && ret[3+k] == ret[11+k]){
				while(ret[3+k] == ret[7+k]){
					ret[7+k] = getItemGroup(1);
				}
			}

		}
		// Cells 0, 1 and 14 are never written here and stay 0. GetReelArray fills cell 0 only when
		// it has no result string.
		return ret;
	}

	/// <summary>
	/// Returns true only for a code whose row has position 3. "0" is rejected at once, the position
	/// 2 twin codes such as ⅰ return false, and null rows 62-64 are skipped.
	/// </summary>
	bool isCodeOut(string code){
		if(code == "0"){
			return false;
		}
		int i;
		for (i=0; i<jackPotInfoLists.Length; i++) {
			jackPotInfo j = jackPotInfoLists[i];
			if(j != null && j.code == code && j.position == 3){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Linear search by code. The table's codes are all distinct, so the first match is the only
	/// one. Returns null for an unknown code or before Start has filled the rows.
	/// </summary>
	jackPotInfo getReelItemClass(string item){
		jackPotInfo j;
		int i;
		for (i=0; i<jackPotInfoLists.Length; i++) {
			j = jackPotInfoLists[i];
			if(j != null && item == j.code){
				return j;
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps the first character of cd in front and shuffles characters 1-3 among the three reel
	/// positions, padding missing ones with "0". For example, "1AB" gives ret1 "A", ret2 "B", ret3
	/// "0", and rnd 3 returns "1B0A".
	/// </summary>
	public string setMixing(string cd){
		string ret1 = string.Empty;
		string ret2 = string.Empty;
		string ret3 = string.Empty;
		string ret4 = string.Empty;
		// cd needs at least two characters, because Substring(1, 1) throws
		// ArgumentOutOfRangeException on a shorter string.
		ret4 = cd.Substring(0,1);	//완전매치
		ret1 = cd.Substring (1, 1);	//첫릴 매치 or 스타타겟 매치
		if(cd.Length == 4)
		{
			ret2 = cd.Substring (2, 1);	//두번째릴 매치
			ret3 = cd.Substring (3, 1);	//세번째 릴 매치
		}
		else if(cd.Length == 3)	//두번째 릴까지 매치
		{
			ret2 = cd.Substring (2, 1);	//두번째릴 매치
			ret3 = "0";	//세번째 릴 매치
		}
		else if(cd.Length == 2)	//첫번째 릴만 매치
		{
			ret2 = "0";	//두번째릴 매치
			ret3 = "0";	//세번째 릴 매치
		}
		// rnd 0-5 selects each of the six orderings of ret1-ret3 with equal chance, so a winning
		// code can end up on any of the three groups.
		int rnd = UnityEngine.Random.Range(0,6);
		string[] sArr = new string[3]; 
		if(rnd == 0){
			sArr[0] = ret1;	sArr[1] = ret2;	sArr[2] = ret3;
		}
		else if(rnd == 1){
			sArr[0] = ret1;	sArr[1] = ret3;	sArr[2] = ret2;
		}
		else if(rnd == 2){
			sArr[0] = ret2;	sArr[1] = ret1;	sArr[2] = ret3;
		}
		else if(rnd == 3){
			sArr[0] = ret2;	sArr[1] = ret3;	sArr[2] = ret1;
		}
		else if(rnd == 4){
			sArr[0] = ret3;	sArr[1] = ret1;	sArr[2] = ret2;
		}
		else if(rnd == 5){
			sArr[0] = ret3;	sArr[1] = ret2;	sArr[2] = ret1;
		}
		return ret4 + sArr[0] + sArr[1] + sArr[2];
	}
	
	/// <summary>
	/// Returns the 15-cell card for one spin. The out flags report which four-cell groups (2-5, 6-9
	/// and 10-13) were replaced by a table layout; a flag is set only when its code character is
	/// not "0" and matches a row.
	/// </summary>
	public int[] GetReelArray(string mdata,out bool stop,out bool smiddle,out bool sbottom){
		stop=false;
		smiddle=false;
		sbottom=false;
		int[] retarray = this.getRandomCard();
		// A non-empty mdata needs at least four characters, since Substring(3, 1) throws
		// otherwise. Character 0 is not read here, and cell 0 stays 0 on this path.
		if (mdata.Length > 0) {
			string rnd1 = mdata.Substring(1, 1);
			string rnd2 = mdata.Substring(2, 1);
			string rnd3 = mdata.Substring(3, 1);

			if (rnd1 != "0") {
				jackPotInfo jif = getReelItemClass(rnd1);
				if(jif != null){
					// One of the four stored variants is picked per group. For example, code "C"
					// with rndid 1 writes 4, filler, 4, 4 into cells 2-5, where the filler was
					// fixed during Start.
					int rndid = UnityEngine.Random.Range(0,4);
					retarray[2] = jif.itemRandom[rndid*4];
					retarray[3] = jif.itemRandom[rndid*4+1];
					retarray[4] = jif.itemRandom[rndid*4+2];
					retarray[5] = jif.itemRandom[rndid*4+3];
					stop = true;
				}
			} 
			if (rnd2 != "0") {
				jackPotInfo jif = getReelItemClass(rnd2);
				if(jif != null){
					int rndid = UnityEngine.Random.Range(0,4);
					retarray[6] = jif.itemRandom[rndid*4];
					retarray[7] = jif.itemRandom[rndid*4+1];
					retarray[8] = jif.itemRandom[rndid*4+2];
					retarray[9] = jif.itemRandom[rndid*4+3];
					smiddle=true;
				}
			}
			if (rnd3 != "0") {
				jackPotInfo jif = getReelItemClass(rnd3);
				if(jif != null){
					int rndid = UnityEngine.Random.Range(0,4);
					retarray[10] = jif.itemRandom[rndid*4];
					retarray[11] = jif.itemRandom[rndid*4+1];
					retarray[12] = jif.itemRandom[rndid*4+2];
					retarray[13] = jif.itemRandom[rndid*4+3];
					sbottom=true;
				}
			}


		}else{
			// With no result string, no group is replaced and the card stays the random filler
			// from getRandomCard. Only cell 0 is set, to 2 in Event mode.
			if(gameMode == STGameMode.Event){
				retarray[0] = 2;
			}else{
				// rdn is 0-99, giving 1 for 0-49 (50%), 2 for 50-69 (20%), 3 for 70-84 (15%) and 5
				// for 85-99 (15%). The last test is always true, so cell 0 is never left 0.
				int rdn = UnityEngine.Random.Range(0,100);
				if(rdn < 50){
					retarray[0] = 1;
				}else if(rdn < 70){
					retarray[0] = 2;
				}else if(rdn < 85){
					retarray[0] = 3;
				}else if(rdn <= 99){
					retarray[0] = 5;
				}
				
			}

			// Cells 1 and 14 are already 0 from the new array; these lines only restate it.
			retarray[1] = 0;
			retarray[14] = 0;
		}

		return retarray;
	}

}
