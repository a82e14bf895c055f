/*
 * Builds lists of camera spots above the cabins and answers neighbour queries over them. Init must
 * run before the Get methods. It walks each cabin row, raises each cabin's position by 1.5 and
 * adds it to pos4Near_; the inner cabins of row 1 also go to pos4Far_. The Get methods treat
 * pos4Near_ as a grid four wide and pos4Far_ as one row, and return the index's own entry at an
 * edge.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



[Serializable]
public class CameraPosInfo
{
	public List<Vector3> pos4Near_;
	public List<Vector3> pos4Far_;
	
	public Vector3 nearLeftDown_;
	public Vector3 nearRightUp_;

	public Vector3 farLeftDown_;
	public Vector3 farRightUp_;
	int column_;
	
	public CameraPosInfo ()
	{
		pos4Near_ = new List<Vector3>();
		pos4Far_ = new List<Vector3>();
		
	}

	public virtual bool Init ()
	{
		//get position about 95area
		int j = 0;	int k = 0;
		int cabinID = 0;
		column_ = 4;	//行数初始化
		for( j = 0; j < GlobalConfig.CABIN_ROW_COUNT; ++ j)
		{
			for( k = 0; k < PlayerInfo.GetInstance().GetCurShip().GetLimitCabinNumber(j); ++ k )
			{
				// Cabin IDs combine row and slot, for example row 1, slot 3 gives 103.
				cabinID = j * 100 + k;
				Vector3 v = CabinManager.GetInstance().GetCabin(cabinID).gameObject.transform.position;
				v.y += 1.5f;
				pos4Near_.Add(v);
				//仓位号判断，为两列后半部分
				if( j == 1 && k > 0 && k < PlayerInfo.GetInstance().GetCurShip().GetLimitCabinNumber(j) - 1)
					pos4Far_.Add(v);
			}
		}
		
		//获取摄像机移动范围
		int maxx = 99999,	maxz = -99999;		//Ox,Oz
		int minx = -99999,	minz = 99999;
		nearLeftDown_.z = maxx-1;	nearLeftDown_.y = minz-1;
		nearRightUp_.z = minx+1;	nearRightUp_.y = maxz+1;

		farLeftDown_.z = maxx-1;	farLeftDown_.y = minz-1;
		farRightUp_.z = minx+1;		farRightUp_.y = maxz+1;
		
		return true;
	}
	
	/// <summary>
	/// The column is index % column_: index 5 (column 1) returns entry 4, while index 4 (column 0)
	/// returns itself.
	/// </summary>
	public virtual Vector3 GetLeft( int index, bool isNear)
	{
		if(isNear)
			return index % column_ != 0 ? pos4Near_[index-1] : pos4Near_[index];
		else
			return index > 0 ? pos4Far_[index-1] : pos4Far_[index];		
	}

	public virtual Vector3 GetRight( int index, bool isNear)
	{
		if(isNear)
			return index % column_ != column_-1 ? pos4Near_[index+1] : pos4Near_[index];
		else
			return index != pos4Far_.Count-1 ? pos4Far_[index+1] : pos4Far_[index];
	}

	/// <summary>
	/// The row is index / column_ and row 2 is the top, so index 5 returns entry 9 while index 9
	/// returns itself; the far list has a single row, so up and down return the same entry.
	/// </summary>
	public virtual Vector3 GetUp( int index, bool isNear)
	{
		if(isNear)
			return (index / column_) != 2 ? pos4Near_[index+column_] : pos4Near_[index];
		else
			return pos4Far_[index];	
	}

	public virtual Vector3 GetDown( int index, bool isNear)
	{
		if(isNear)
			return (index / column_) != 0 ? pos4Near_[index-column_] : pos4Near_[index];
		else
			return pos4Far_[index];	
	}
}
