/*
 * Paging motion in 16.16 fixed point, where x is the current offset and x_aim the snap target.
 * Drags shift x and XMoveUp picks the target page. Each XMoveUpdate call moves x a quarter of the
 * remaining gap, with the gap capped at 650 units first.
 */
using UnityEngine;

public class RectMove
{
	public int x;
	public int x_v;
	public int x_aim;

	public int x_step;
	
	const int SELECT_MAX = 650;

	int x_num_max;
	bool loop;

	public void XMoveSet(int num,int num_max,int step, bool isLoop)
	{
		x_step = step;
		x_num_max = num_max;
		
		// Target is minus page num times step, as XMoveUp keeps it; for example page 2 with step 950
		// gives -1900 << 16. It is clamped to num_max pages.
		x_aim = -(x_step*num << 16);
		loop = isLoop;
		if(x_aim <= -(x_step * x_num_max << 16))
		{x_aim = -(x_step * x_num_max << 16);}
		// x_step << 15 is half a step, so x starts half a page short and slides in unless
		// XMoveInto snaps it.
		x = x_aim - (x_step << 15);
	}

	public void XMoveInto()
	{
		x = x_aim;
	}
	
	public void XMoveUpdate()
	{
		int v = (x_aim - x);
		if(v > SELECT_MAX << 16){v = SELECT_MAX << 16;}
		if(v < -SELECT_MAX << 16){v = -SELECT_MAX << 16;}
		x += v >> 2;
	}

	public void XMoveUp()
	{
		// Moving past a seventh of a step (135 units for step 950), or a last drag delta beyond
		// 10, flips the target one page.
		if(x - x_aim > (x_step/7) << 16 || x_v < -10)
		{
			x_aim += x_step << 16;
		}
		else if(x - x_aim < -(x_step/7) << 16 || x_v > 10)
		{
			x_aim -= x_step << 16;
		}

		if(loop == false)
		{
			if(x_aim > 0)
			{
				x_aim = 0;
			}

			if(x_aim < -((x_num_max-1) * x_step) << 16)
			{
				x_aim = -((x_num_max-1) * x_step) << 16;
			}
		}
		x_v = 0;
	}
	public void XMoveMove(int x_delta)
	{
		
		x_v = x_delta;
		
		x -= x_v << 16;

	}
}
