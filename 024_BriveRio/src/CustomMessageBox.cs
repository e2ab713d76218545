using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BriveRio
{
	public static class CustomMessageBox
	{
		public static void Show(string text, string title = "Message")
		{
			var window = new Window
			{
				Title = title,
				Width = 600,
				Height = 400,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				Content = BuildContent(text),
				SizeToContent = SizeToContent.WidthAndHeight,
				MaxWidth = SystemParameters.WorkArea.Width * 0.75,
				MaxHeight = SystemParameters.WorkArea.Height * 0.75,
				Background = SystemColors.ControlBrush
			};

			window.ShowDialog();
		}

		private static UIElement BuildContent(string text)
		{
			var root = new Grid { Margin = new Thickness(10) };
			root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var textBox = new TextBox
			{
				Text = text,
				FontFamily = new FontFamily("Consolas"),
				FontSize = 14,
				IsReadOnly = true,
				AcceptsReturn = true,
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                Background = SystemColors.ControlBrush,
                BorderThickness = new Thickness(0),
                Padding = new Thickness(4)
			};
			Grid.SetRow(textBox, 0);
			root.Children.Add(textBox);
			return root;
		}
    }

}
