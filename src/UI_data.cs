/*
 * Static store of the chosen item type, which starts as wuqi.
 */
using UnityEngine;

public class UI_data {

	public static Values.ItemType chooseItemType = Values.ItemType.wuqi; //default type;
	public static void seTchooseItemType(Values.ItemType type){
		chooseItemType = type;
	}

}
