/*
 * Lays elements out as a grid on a horizontal roller. Slot transforms act as row cursors: each
 * added element takes the next slot in turn, and that slot then moves one element length plus
 * offset along x. Init saves the slot positions that Clear restores, so Init must run before the
 * first add.
 */
using System.Collections.Generic;
using UnityEngine;

public class HorizontalScrollList : HorizontalRoller
{
	public Transform[] slots;
	private Vector3[] initialSlotPositions;
	public float elementLength;
	public float offset;
	protected int elementCount = 0;
	protected List<Transform> items = new List<Transform>();

	private int ColumnCount
	{
		// For example, 7 elements in 3 slots give 6/3 + 1 = 3 columns.
		get { return (elementCount - 1)/slots.Length + 1; }
	}

	public override void Init()
	{
		base.Init();
		initialSlotPositions = new Vector3[slots.Length];
		for (int i = 0; i < slots.Length; i++)
		{
			initialSlotPositions[i] = slots[i].localPosition;
		}
	}

	public virtual void AddElement(Transform elementTF)
	{
		elementTF.parent = tf;
		Transform slot = slots[elementCount % slots.Length];
		Vector3 newPos = slot.localPosition;
		elementTF.localPosition = newPos;
		slot.localPosition = ChangedPos(newPos);
		items.Add(elementTF);
		elementCount++;
	}

	protected virtual Vector3 ChangedPos(Vector3 pos)
	{
		pos.x = pos.x + elementLength + offset;
		return pos;
	}

	public void FitBoundsToLength()
	{
		float length = GetLength();
		// For example, elementLength 2, offset 0.5 and 3 columns give a length of 8. With a
		// UIRange of 3, end = -1.5 and start = -3.5, which leaves 2 units to scroll; with a
		// UIRange of 5, both are set to -2.5.
		if (length < Device.UIRange * 2)
		{
			end = -length/2 + elementLength/2 + offset;
			start = end;
		}
		else
		{
			end = -Device.UIRange + elementLength/2 + offset;
			start = end - (length - 2*Device.UIRange);
		}
		MoveToEnd();
	}

	public void RefreshEnd()
	{
		end = ColumnCount * (elementLength + offset) + offset;
	}

	public float GetLength()
	{
		return ColumnCount * (elementLength + offset) + offset;
	}

	public void Clear()
	{
		elementCount = 0;
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].localPosition = initialSlotPositions[i];
		}
		foreach (Transform item in items)
		{
			Destroy(item.gameObject);
		}
		items.Clear();
		MoveToStart();
	}
}
