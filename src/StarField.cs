/*
 * Builds a fixed number of LissajousTrail objects at one shared origin, each with a random size
 * and a random colour from the palette, and keeps them in one ObjectList. Every Update and
 * DrawLayer method then walks that same list. It removes a trail once its PosY falls below a
 * threshold chosen by that method, then calls one of the trail's draw routines. Because all layers
 * share the list, a trail removed by one method is gone for every other method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StarField
{
	/// <summary>
	/// Origin handed to every trail; only the constructor reads these.
	/// </summary>
	private int x;
	private int y;

	/// <summary>
	/// These defaults are always replaced by the constructor's arguments.
	/// </summary>
	private int spacing = 1;
	private int count = 360;

	private RandomSource random = new RandomSource();
	private ObjectList trails = new ObjectList();

	/// <summary>
	/// Palette of eight packed RGB ints; trails index it with a remainder of colors.Length, so
	/// added entries become selectable without other changes.
	/// </summary>
	private int[] colors = new int[] { 0xFF0000, 0xFFFF00, 0x00FF00, 0xFFFFFF, 0x0000FF, 0x00FFFF, 0xF0F0F0, 0xC0C0C0 };

	public StarField(int x, int y, int spacing, int count)
	{
		this.x = x;
		this.y = y;

		this.spacing = spacing;
		this.count = count;

		// A count of zero or less creates no trails, and every layer method then sees an empty
		// list.
		for ( int i=0; i < count; i++ )
		{
			// Size is Abs(NextInt() % 8) + 3, so it ranges from 3 to 10: a raw value of -13 gives
			// remainder -5, Abs 5, size 8. The fourth argument i * spacing staggers the trails, so
			// with spacing 4, trail 5 gets 20.
			trails.JoinEntry( new LissajousTrail( x, y, MathUtil.Abs( random.NextInt() % 8 ) + 3, i * spacing, colors[ MathUtil.Abs( random.NextInt() % colors.Length ) ] ) );
		}
	}

	/// <summary>
	/// The draw call comes after the removal, so a trail that falls below -129 is still drawn once,
	/// through the local reference, on the pass that removes it.
	/// </summary>
	public void UpdateNearLayer(UiPainter painter)
	{
		for ( int i=0; i < trails.Length(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.FetchItem( i );
			if ( trail.PosY < -129 )
			{
				trails.ExtractAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void UpdateMidLayer(UiPainter painter)
	{
		for ( int i=0; i < trails.Length(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.SelectItem( i );
			// Same pattern, with a cut-off of -155 and the initial-trail drawing.
			if ( trail.PosY < -155 )
			{
				trails.DropAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void UpdateFarLayer(UiPainter painter)
	{
		for ( int i=0; i < trails.Length(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.GetItem( i );
			if ( trail.PosY < -192 )
			{
				trails.DiscardAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void UpdateSkipFirstLayer(UiPainter painter)
	{
		for ( int i=0; i < trails.SafeCountOne(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.AccessItem( i );
			// A positive threshold of 119 removes far more trails than the negative cut-offs of
			// the first three layers.
			if ( trail.PosY < 119 )
			{
				trails.PullAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerA(UiPainter painter)
	{
		for ( int i=0; i < trails.SafeSizeOne(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.ReadItem( i );
			if ( trail.PosY < 102 )
			{
				trails.UnlinkAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerB(UiPainter painter)
	{
		// Starting at 1 leaves the trail at index 0 out of both the removal test and the drawing.
		for ( int i=1; i < trails.Size(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.FetchItem( i );
			if ( trail.PosY < 126 )
			{
				trails.PullAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerC(UiPainter painter)
	{
		for ( int i=0; i < trails.NumItems(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.AccessItem( i );
			if ( trail.PosY < 180 )
			{
				trails.PullAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerD(UiPainter painter)
	{
		for ( int i=1; i < trails.SafeTallyOne(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.ObtainItem( i );
			if ( trail.PosY < 119 )
			{
				trails.DeleteAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerE(UiPainter painter)
	{
		// Also starts at 1, so index 0 is never tested or drawn here.
		for ( int i=1; i < trails.Tally(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.FetchItem( i );
			if ( trail.PosY < -157 )
			{
				trails.DropAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerF(UiPainter painter)
	{
		for ( int i=0; i < trails.SafeTallyOne(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.PeekItem( i );
			if ( trail.PosY < 114 )
			{
				trails.DiscardAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerG(UiPainter painter)
	{
		for ( int i=1; i < trails.NumItems(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.GetItem( i );
			if ( trail.PosY < -169 )
			{
				trails.PullAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerH(UiPainter painter)
	{
		for ( int i=1; i < trails.ItemCount(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.ReadItem( i );
			// A threshold of -9 is close to zero, so this layer drops trails sooner than the other
			// negative-threshold layers.
			if ( trail.PosY < -9 )
			{
				trails.EraseAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerI(UiPainter painter)
	{
		for ( int i=0; i < trails.NumItems(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.QueryItem( i );
			if ( trail.PosY < 157 )
			{
				trails.UnlinkAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerJ(UiPainter painter)
	{
		for ( int i=0; i < trails.EntryCount(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.InspectItem( i );
			if ( trail.PosY < 131 )
			{
				trails.DiscardAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerK(UiPainter painter)
	{
		for ( int i=0; i < trails.SafeTallyOne(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.PickItem( i );
			if ( trail.PosY < 33 )
			{
				trails.DeleteAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerL(UiPainter painter)
	{
		for ( int i=0; i < trails.Total(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.InspectItem( i );
			if ( trail.PosY < 140 )
			{
				trails.PullAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerM(UiPainter painter)
	{
		// Index 0 is skipped here as well.
		for ( int i=1; i < trails.Total(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.SelectItem( i );
			if ( trail.PosY < -90 )
			{
				trails.TakeOutAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerN(UiPainter painter)
	{
		for ( int i=0; i < trails.SafeTallyOne(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.RetrieveItem( i );
			if ( trail.PosY < -189 )
			{
				trails.DropAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerO(UiPainter painter)
	{
		for ( int i=1; i < trails.NumItems(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.LookUpItem( i );
			if ( trail.PosY < -85 )
			{
				trails.RemoveAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}

	public void DrawLayerP(UiPainter painter)
	{
		// -200 is the lowest threshold in the class, so this layer keeps trails longer than any
		// other.
		for ( int i=0; i < trails.ItemCount(); i++ )
		{
			LissajousTrail trail = (LissajousTrail)trails.PeekItem( i );
			if ( trail.PosY < -200 )
			{
				trails.UnlinkAt( i );
			}
			trail.DrawBorderTrail( painter );
		}
	}


}
