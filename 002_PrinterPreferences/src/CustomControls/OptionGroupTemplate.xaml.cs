/*
 * Lays out one titled group of options in three columns, each filled through an item container
 * exposed as LeftContent, MiddleContent or RightContent. The title, the column widths and whether
 * the bottom divider shows are dependency properties, so they can be set or bound from XAML. The
 * constructor gives them defaults and builds the layout. It then makes this control the data
 * context of the title text, the divider and every grid column, so bindings on those elements read
 * the control's own properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrinterPreferences.CustomControls
{
	/// <summary>
	/// Interaction logic for OptionGroupTemplate.xaml
	/// </summary>
	public partial class OptionGroupTemplate : UserControl
	{
		/// <summary>
		/// Registered without metadata, so the title stays null until something sets it.
		/// </summary>
		public static readonly DependencyProperty GroupTitleProperty = DependencyProperty.Register("GroupTitle",
													typeof(string),
													typeof(OptionGroupTemplate));
		public string GroupTitle
		{
			get
			{
				return (string)GetValue(GroupTitleProperty);
			}
			set
			{
				SetValue(GroupTitleProperty, value);
			}
		}

		public static readonly DependencyProperty DisplayLineDividerProperty = DependencyProperty.Register("DisplayLineDivider",
													typeof(bool),
													typeof(OptionGroupTemplate));
		public bool DisplayLineDivider
		{
			get
			{
				return (bool)GetValue(DisplayLineDividerProperty);
			}
			set
			{
				SetValue(DisplayLineDividerProperty, value);
			}
		}

		public static readonly DependencyProperty LeftContentWidthProperty = DependencyProperty.Register("LeftContentWidth",
													typeof(GridLength),
													typeof(OptionGroupTemplate));
		public GridLength LeftContentWidth
		{
			get
			{
				return (GridLength)GetValue(LeftContentWidthProperty);
			}
			set
			{
				SetValue(LeftContentWidthProperty, value);
			}
		}

		public static readonly DependencyProperty MiddleContentWidthProperty = DependencyProperty.Register("MiddleContentWidth",
													typeof(GridLength),
													typeof(OptionGroupTemplate));
		public GridLength MiddleContentWidth
		{
			get
			{
				return (GridLength)GetValue(MiddleContentWidthProperty);
			}
			set
			{
				SetValue(MiddleContentWidthProperty, value);
			}
		}

		public static readonly DependencyProperty RightContentWidthProperty = DependencyProperty.Register("RightContentWidth",
													typeof(GridLength),
													typeof(OptionGroupTemplate));
		public GridLength RightContentWidth
		{
			get
			{
				return (GridLength)GetValue(RightContentWidthProperty);
			}
			set
			{
				SetValue(RightContentWidthProperty, value);
			}
		}

		/// <summary>
		/// The getter returns the live container collection. The setter appends each item of the
		/// given collection and keeps any items already there, and a null value throws.
		/// </summary>
		public ItemCollection MiddleContent
		{
			get
			{
				return MiddleContainer.Items;
			}
			set
			{
				foreach (var item in value)
				{
					MiddleContainer.Items.Add(item);
				}
			}
		}

		public ItemCollection LeftContent
		{
			get
			{
				return LeftContainer.Items;
			}
			set
			{
				foreach (var item in value)
				{
					LeftContainer.Items.Add(item);
				}
			}
		}
		
		public ItemCollection RightContent
		{
			get
			{
				return RightContainer.Items;
			}
			set
			{
				foreach (var item in value)
				{
					RightContainer.Items.Add(item);
				}
			}
		}

		public OptionGroupTemplate()
		{
			// Defaults are set before the layout loads. They give a visible divider and three 1*
			// columns that split the width equally; for example, 300 pixels gives each column 100.
			DisplayLineDivider = true;
			LeftContentWidth = new GridLength(1, GridUnitType.Star);
			MiddleContentWidth = new GridLength(1, GridUnitType.Star);
			RightContentWidth = new GridLength(1, GridUnitType.Star);
			InitializeComponent();
			// Setting the data context here lets bindings on these elements find this control's
			// properties rather than a context inherited from a parent.
			GroupNameText.DataContext = this;
			BottomDivider.DataContext = this;
			foreach (var item in GroupGrid.ColumnDefinitions)
			{
				item.DataContext = this;
			}
		}
	}
}
