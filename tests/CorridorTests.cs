using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CorridorTests
{
	static void AssertBuiltOnInOrder(ArrayList cells)
	{
		for(int i = 0; i < cells.Count; i++)
		{
			cCell cell = (cCell)cells[i];
			Assert.Equal(5, cell.fixedWaypoints.Length);
			Assert.Equal(5, cell.fixedWaypointsL.Length);
			Assert.Equal(5, cell.fixedWaypointsR.Length);
			if(i > 0)
			{
				Assert.True(cell.fMagDistance > ((cCell)cells[i - 1]).fMagDistance);
			}
		}
	}

	[Fact]
	public void CellsBehindThePlayerGoAndEightMoreAreBuiltAhead()
	{
		Scene scene = Run.Play();
		ArrayList cells = scene.player.aCells;
		Assert.Equal(9, cells.Count);
		AssertBuiltOnInOrder(cells);
		cCell first = (cCell)cells[0];
		cCell last = (cCell)cells[8];
		List<GameObject> behind = new List<GameObject>();
		for(int i = 0; i < 3; i++)
		{
			behind.Add(((cCell)cells[i]).obj);
		}

		// This allows up to 1000 frames, about 28.6 seconds, for the first cell to be dropped.
		for(int frame = 0; frame < 1000 && cells.Contains(first); frame++)
		{
			Scene.Frames(1);
		}

		// The player reached index 4 of 9: cells 0 to 2 went, the cell under the bed stayed.
		Assert.False(cells.Contains(first));
		Assert.All(behind, o => Assert.True(o == null));
		Assert.Equal(1, cells.IndexOf(scene.movement.curPlatform));
		// Eight cells now stand beyond the one that was last at the start.
		Assert.Equal(8, cells.Count - 1 - cells.IndexOf(last));
		AssertBuiltOnInOrder(cells);
	}
}
