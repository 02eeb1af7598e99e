/*
 * Builds the grid of map-group cells once from a prefab and tracks which cell is selected.
 * Initialize numbers cells row by row, in Line order or in Zigzag order where odd rows run right
 * to left. It places the cells and their arrows, wires each cell to the shared level buttons and
 * map picture, fills it by group id and selects the final open group. OnClickGroupID later moves
 * the selection by sending OnSelected to the old and new cells.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapList : MonoBehaviour
{
	public enum MapListType
	{
		Line = 0,
		Zigzag,
	}

	private const int arrowOffsetX = 88;
	private const int arrowOffsetY = -65;

	public int			minRow;
	public int			minColumn;

	public int			offsetX;
	public int			offsetY;

	public GameObject objectUnit;
	public MapGroupID	levelBtns;
	public MapGroupID	mapPicture;

	private Dictionary<ushort, GameObject> objectList;

	private GameObject selectMapBtn;

	public MapListType ListType;

	public void Initialize()
	{
		UInt16 finalGroupID = SingletonCShap<MapData>.Instance.GetFinalOpenGroupID();
		if(objectList == null) {
			objectList = new Dictionary<ushort, GameObject>();

			// Ceiling division: 10 groups in 3 columns give 3 + 1 = 4 rows, and the grid never has
			// fewer than minRow rows.
			int maxRow = (int)SingletonCShap<MapData>.Instance.MaxGroupCount/minColumn + (SingletonCShap<MapData>.Instance.MaxGroupCount%minColumn == 0? 0 : 1);

			int row = maxRow > minRow ? maxRow : minRow;
			int column = minColumn;

			for (uint i = 0 ; i < row ; ++i) {
				uint reversedRow = ListType == MapListType.Zigzag ? i%2 : 0;

				for(uint j = 0 ; j < column; ++j) {
					// In Zigzag with 3 columns, row 0 gives ids 1, 2, 3 and row 1 gives 6, 5, 4,
					// since reversedRow is 1 and 3 + (3 - (1 + 2j)) + j + 1 yields 6 - j.
					UInt16 groupID = ListType == MapListType.Zigzag ? (UInt16)(i*column + reversedRow*(column - (reversedRow + j*2)) + j + 1) : (UInt16)(i*column + j + 1);

					GameObject unit = NGUITools.AddChild(gameObject, objectUnit);

					Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(unit.transform);

					unit.transform.localPosition = new Vector3(j*(bound.size.x + offsetX), -i*(bound.size.y + offsetY));

					UIEnableImage[] list = unit.GetComponentsInChildren<UIEnableImage>();
					foreach(UIEnableImage item in list) {
						if(item.gameObject.name.CompareTo("Arrow") == 0) {
							// No arrow after the last cell of the grid, nor in a line's last column;
							// in zigzag the down turns are set per row end.
							if(row*column == groupID || (ListType == MapListType.Line && column == j + 1)) {
								item.gameObject.SetActive(false);
							} else {
								switch(ListType) {
								case MapListType.Zigzag:
									// A row's last cell, on the right in forward rows and on the
									// left in reversed rows, points its arrow down; other arrows
									// point right, or left in reversed rows.
									if(reversedRow == 0 ? column == j + 1 : j == 0) {
										item.gameObject.transform.localPosition = new Vector3(0, arrowOffsetY);
										item.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 270);
									} else {
										item.gameObject.transform.localPosition = new Vector3(reversedRow == 1 ? -arrowOffsetX : arrowOffsetX, 0);
										item.gameObject.transform.localRotation = Quaternion.Euler(0, 0, reversedRow * 180);
									}
									break;
								case MapListType.Line:
									item.gameObject.transform.localPosition = new Vector3(arrowOffsetX, 0);
									item.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
									break;
								}
							}
						}
					}

					MapGroupID info = unit.GetComponent<MapGroupID>();
					info.receiverList.Add(levelBtns);
					info.receiverList.Add(mapPicture);

					UIButtonMessage msg = unit.GetComponent<UIButtonMessage>();
					// Button messages from the cell arrive at this list.
					msg.target = this.gameObject;

					info.SetGroupValue(groupID);
					bool isOpen = SingletonCShap<MapData>.Instance.IsOpenGroup(groupID);
					info.OnGroupActive(isOpen);
					objectList.Add(groupID, unit);
				}
			}
		}

		// Runs on every call but selects only once, and only if the final open group has a cell.
		if(selectMapBtn == null && objectList.ContainsKey(finalGroupID)) {
			objectList[finalGroupID].SendMessage("OnSelected", true, SendMessageOptions.DontRequireReceiver);
			selectMapBtn = objectList[finalGroupID];
		}
	}

	void OnClickGroupID(GameObject sender)
	{
		// Clicking the already selected cell does nothing.
		if(selectMapBtn != sender) {
			selectMapBtn.SendMessage("OnSelected", false, SendMessageOptions.DontRequireReceiver);
			selectMapBtn = sender;
			selectMapBtn.SendMessage("OnSelected", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
