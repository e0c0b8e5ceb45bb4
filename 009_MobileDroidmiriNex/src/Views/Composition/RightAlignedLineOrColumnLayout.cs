/*
 * Places visible children right to left in rows, starting a new row when the next child no longer
 * fits. OnMeasure measures each child no wider than the inner width. It then packs the measured
 * sizes left to right to add up the row heights. OnLayout packs the children again from the right
 * edge, using the sizes from OnMeasure, and places each one. Gone children are skipped in both
 * passes, so they take no space.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Views.Composition;

[Register("ctrader.RightAlignedLineOrColumnLayout")]
public class RightAlignedLineOrColumnLayout : ViewGroup
{
	public RightAlignedLineOrColumnLayout(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
	{
	}

	public RightAlignedLineOrColumnLayout(Context context): base(context)
	{
	}

	public RightAlignedLineOrColumnLayout(Context context, IAttributeSet attrs): base(context, attrs)
	{
	}
    
	protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
	{
		int availableWidth = MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight;
		int availableHeight = MeasureSpec.GetSize(heightMeasureSpec) - PaddingTop - PaddingBottom;
		
		int xPos = PaddingLeft;
		int yPos = PaddingTop;
		int maxHeight = 0;
		
		// An AtMost parent height limits each child to the inner height. An Exactly or Unspecified
		// parent height leaves the child's height unspecified, so the child picks its own height.
		int childHeightMeasureSpec = MeasureSpec.MakeMeasureSpec(availableHeight, MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.AtMost ? MeasureSpecMode.AtMost : MeasureSpecMode.Unspecified);
		
		List<(int Width, int Height)> measuredDimensions = new();
		
		for (int i = 0; i < ChildCount; ++i)
		{
			var child = GetChildAt(i).NotNull();
			if (child.Visibility == ViewStates.Gone)
				continue;
			
			// A child may take up to the full inner width but no more, so even a single wide child
			// fits on a row of its own.
			child.Measure(MeasureSpec.MakeMeasureSpec(availableWidth, MeasureSpecMode.AtMost), childHeightMeasureSpec);
			
			maxHeight = Math.Max(maxHeight, child.MeasuredHeight);
			
			measuredDimensions.Add((child.MeasuredWidth, child.MeasuredHeight));
		}

		for (int index = 0; index < measuredDimensions.Count; ++index)
        {
            var (childWidth, childHeight) = measuredDimensions[index];
            
            // For example, with the inner width 200, PaddingLeft 0 and widths 120 then 100: 120
            // fits, but 120 + 100 > 200. So yPos grows by the current row height, and the second
            // child starts a new row with its own height.
            if (xPos + childWidth > availableWidth)
            {
                yPos += maxHeight;
                maxHeight = childHeight;
                
                xPos = PaddingLeft + childWidth;
            }
            else
            {
                maxHeight = Math.Max(maxHeight, childHeight);
                xPos += childWidth;
            }

            // The last row is never closed by a wrap, so its height is added here once the last
            // measured child is reached.
            if (index == measuredDimensions.Count - 1)
                yPos += maxHeight;
		}
		
		yPos += PaddingBottom;
		
		// Math.Max below means that even an exact height is reported larger when the rows need
		// more room.
		int height = MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : yPos;
		
		// Unless the width is Exactly, the layout reports the whole available width plus padding,
		// not the width its children use.
		SetMeasuredDimension(
			MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly
				? MeasureSpec.GetSize(widthMeasureSpec)
				: PaddingLeft + availableWidth + PaddingRight, 
			Math.Max(yPos, height)
			);
	}

	protected override void OnLayout(bool b, int left, int _, int right, int __)
	{
		// xPos is the right inner edge in the view's own coordinates, and each child moves it left
		// by its width.
		int xPos = right - left - PaddingRight;
		int yPos = PaddingTop;
		int lineHeight = 0;

		for (int i = 0; i < ChildCount; ++i)
		{
			var child = GetChildAt(i).NotNull();
			if (child.Visibility == ViewStates.Gone)
				continue;
			
			var childWidth = child.MeasuredWidth;
			var childHeight = child.MeasuredHeight;
			
			// A wrap happens when the child would cross the view's left edge. The cursor then
			// returns to the right edge, and yPos moves down by the tallest child of the row just
			// finished.
			if (xPos - childWidth < 0)
			{
				xPos = right - left - PaddingRight;
				yPos += lineHeight;
				lineHeight = 0;
			}
			
			// For example, with a width of 300, PaddingRight 10 and a child 80 wide, the child
			// spans 210 to 290, and the next child ends at 210.
			child.Layout(xPos - childWidth, yPos, xPos, yPos + childHeight);
			xPos -= childWidth;
			lineHeight = Math.Max(lineHeight, childHeight);
		}
	}
}
