/*
 * Keeps the ordered list of display cars and a cursor to the current one. Initialize stores each
 * car's index so that next and previous can step from the cursor, wrapping at both ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageCarList : MonoBehaviour
{
	//
	// Fields
	//
	public List<CarDummyInfo> carList;
	
	// The reference to the current car
	[HideInInspector]
	public CarDummyInfo currentCarDummyInfo;
	
	//
	// Methods
	//
	
	// It is used to add the position in the array to the cars
	public void Initialize()
	{
		if(carList.Count > 0)
		{
			for(int i = 0; i < carList.Count ; i++)
			{
				// These indices must be set before next or previous is used, because both read
				// arrayIndex.
				carList[i].arrayIndex = i;
			}
		}
	}
	
	public CarDummyInfo FindByID(int id)
	{
		for(int i = 0 ; i < carList.Count ; i++)
		{
			if(carList[i].dummyCarStatus.carID == id)
			{
				return carList[i];
			}
		}
		
		// An unknown id returns the first entry, so the list must not be empty.
		return carList[0];
	}

	public CarDummyInfo GetCarByID(int id)
	{
		CarDummyInfo carDummyInfo = this.FindByID(id);
		currentCarDummyInfo = carDummyInfo;
		return carDummyInfo;
	}
	
	public CarDummyInfo GetNextCarInList()
	{
		int index = currentCarDummyInfo.arrayIndex;
		
		index ++;
		
		// Wraps from last to first, e.g. with 3 cars index 2 steps to 3 and becomes 0.
		if(index >= carList.Count)
		{
			index = 0;
		}
		
		currentCarDummyInfo = carList[index];
		
		return currentCarDummyInfo;
	}
	
	public CarDummyInfo GetPreviousCarInList()
	{
		int index = currentCarDummyInfo.arrayIndex;
		
		index -- ;
		
		if(index < 0)
		{
			// Wraps from first to last, e.g. index 0 with 3 cars becomes 2.
			index = carList.Count - 1;
		}
		
		currentCarDummyInfo = carList[index];
		
		return currentCarDummyInfo;
	}
}
