/*
 * Builds Silverlight XAML markup as strings for menu items, content panels and a comment form, to
 * be parsed into visual elements elsewhere. Callers choose a variant by enum and pass ids,
 * positions and a colour, which are concatenated straight into fixed markup templates. Each
 * non-empty result is a single root element that declares its own default and x: XAML namespaces,
 * so it can be parsed as a standalone fragment. The builders are static, share no state and need
 * no call order. An enum value with no matching case yields an empty string rather than an error.
 */
using System;

namespace SilverlightBase.Classes
{
	/// <summary>
	/// Holds only nested classes with static builders, so it is used through qualified calls such
	/// as Xaml.Menu.GetMenuItemXaml and never needs an instance.
	/// </summary>
	public class Xaml
	{
		public class Menu
		{
			/// <summary>
			/// The switch in GetMenuItemXaml picks a template by these values. Any other integer
			/// cast to this enum matches no case and produces an empty string.
			/// </summary>
			public enum menuItemType
			{
				Top = 1,
				TopSelected = 2,
				Sub = 3,
				SubSelected = 4
			}

			/// <summary>
			/// Returns one 125 by 25 Canvas for a menu entry. nodeId is written twice, as the
			/// x:Name suffix and as the Tag, and top becomes Canvas.Top. For example, nodeId 7 and
			/// top 50 give x:Name="Menu7", Tag="7" and Canvas.Top="50". Because the height is fixed
			/// at 25, top values 25 apart place items edge to edge. text goes into a Text attribute
			/// as it is, with no escaping. selectedColour is placed right after '#', so it must be
			/// a complete hex colour body that XAML accepts.
			/// </summary>
			public static string GetMenuItemXaml(menuItemType type, string text, int nodeId, int top, string selectedColour)
			{
				// Stays empty if type matches no case, and that empty string is what the caller
				// gets back.
				string returnString = "";

				// The names and positions are the same in all four templates. Only the background
				// rectangle, the text colour, the text offset and the marker square change, so a
				// change to the shared attributes has to be made in every case.
				switch (type)
				{
					case menuItemType.Top:
						// Top level, not selected: a dark gradient rectangle behind bold white
						// Verdana 11 text that starts 8 units from the left.
						returnString = "<Canvas xmlns=\"http://schemas.microsoft.com/client/2007\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" x:Name=\"Menu" + nodeId.ToString() + "\" Height=\"25\" Cursor=\"Hand\" Width=\"125\" Canvas.Top=\"" + top.ToString() + "\" Tag=\"" + nodeId.ToString() + "\">" +
		"		<Rectangle Height=\"25\" Width=\"125\" RadiusX=\"0\" RadiusY=\"0\">" +
		"			<Rectangle.Fill>" +
		"				<LinearGradientBrush EndPoint=\"0.5,1\" StartPoint=\"0.5,0\">" +
		"					<GradientStop Color=\"#FF353535\"/>" +
		"					<GradientStop Color=\"#FF000000\" Offset=\"0.714\"/>" +
		"				</LinearGradientBrush>" +
		"			</Rectangle.Fill>" +
		"		</Rectangle>" +
		"		<TextBlock Height=\"12.333\" Width=\"117\" Foreground=\"#FFFFFFFF\" TextWrapping=\"Wrap\" TextAlignment=\"Left\" Canvas.Left=\"8\" Canvas.Top=\"6\">" +
		"			<Run FontFamily=\"Verdana\" FontSize=\"11\" FontStretch=\"Normal\" FontStyle=\"Normal\" FontWeight=\"Bold\" Foreground=\"#FFFFFFFF\" Text=\"" + text + "\"/>" +
		"		</TextBlock></Canvas>";
						break;
					// Same markup as Top except the Run's Foreground, which becomes '#' followed
					// by selectedColour instead of white.
					case menuItemType.TopSelected:
						// selectedColour has no prefix beyond '#'. For example, "FFFF0000" gives
						// "#FFFF0000", while a six-digit value gives a colour with no alpha part.
						returnString = "<Canvas xmlns=\"http://schemas.microsoft.com/client/2007\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" x:Name=\"Menu" + nodeId.ToString() + "\" Height=\"25\" Cursor=\"Hand\" Width=\"125\" Canvas.Top=\"" + top.ToString() + "\" Tag=\"" + nodeId.ToString() + "\">" +
		"		<Rectangle Height=\"25\" Width=\"125\" RadiusX=\"0\" RadiusY=\"0\">" +
		"			<Rectangle.Fill>" +
		"				<LinearGradientBrush EndPoint=\"0.5,1\" StartPoint=\"0.5,0\">" +
		"					<GradientStop Color=\"#FF353535\"/>" +
		"					<GradientStop Color=\"#FF000000\" Offset=\"0.714\"/>" +
		"				</LinearGradientBrush>" +
		"			</Rectangle.Fill>" +
		"		</Rectangle>" +
		"		<TextBlock Height=\"12.333\" Width=\"117\" Foreground=\"#FFFFFFFF\" TextWrapping=\"Wrap\" TextAlignment=\"Left\" Canvas.Left=\"8\" Canvas.Top=\"6\">" +
		"			<Run FontFamily=\"Verdana\" FontSize=\"11\" FontStretch=\"Normal\" FontStyle=\"Normal\" FontWeight=\"Bold\" Foreground=\"#" + selectedColour + "\" Text=\"" + text + "\"/>" +
		"		</TextBlock></Canvas>";
						break;
					// Sub items have no background rectangle. The Run sets its own black
					// Foreground, which overrides the white set on the TextBlock.
					case menuItemType.Sub:
						// The name, Tag and Canvas.Top scheme matches the top-level cases, so a
						// sub item and a top item with the same nodeId get the same x:Name.
						returnString = "<Canvas xmlns=\"http://schemas.microsoft.com/client/2007\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" x:Name=\"Menu" + nodeId.ToString() + "\" Height=\"25\" Cursor=\"Hand\" Width=\"125\" Canvas.Top=\"" + top.ToString() + "\" Tag=\"" + nodeId.ToString() + "\">" +
		"		<TextBlock Height=\"12.333\" Width=\"117\" Foreground=\"#FFFFFFFF\" TextWrapping=\"Wrap\" TextAlignment=\"Left\" FontSize=\"11\" Canvas.Left=\"8\" Canvas.Top=\"6\">" +
		"			<Run Text=\"" + text + "\" FontFamily=\"Verdana\" FontSize=\"11\" FontStretch=\"Normal\" FontStyle=\"Normal\" FontWeight=\"Bold\" Foreground=\"#FF000000\"/>" +
		"		</TextBlock></Canvas>";
						break;
					// Shows the selected state by moving the text right from Canvas.Left 8 to 20
					// and drawing an 8 by 8 square at left 8 filled with '#' plus selectedColour.
					// The text colour stays black.
					case menuItemType.SubSelected:
						returnString = "<Canvas xmlns=\"http://schemas.microsoft.com/client/2007\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" x:Name=\"Menu" + nodeId.ToString() + "\" Height=\"25\" Cursor=\"Hand\" Width=\"125\" Canvas.Top=\"" + top.ToString() + "\" Tag=\"" + nodeId.ToString() + "\">" +
		"		<TextBlock Height=\"12.333\" Width=\"117\" Foreground=\"#FFFFFFFF\" TextWrapping=\"Wrap\" TextAlignment=\"Left\" FontSize=\"11\" Canvas.Left=\"20\" Canvas.Top=\"6\">" +
		"			<Run Text=\"" + text + "\" FontFamily=\"Verdana\" FontSize=\"11\" FontStretch=\"Normal\" FontStyle=\"Normal\" FontWeight=\"Bold\" Foreground=\"#FF000000\"/>" +
		"		</TextBlock>" +
		"		<Rectangle Height=\"8\" Width=\"8\" Canvas.Left=\"8\" Canvas.Top=\"8\" RadiusX=\"0\" RadiusY=\"0\" Stroke=\"#FF000000\" Fill=\"#" + selectedColour + "\" StrokeThickness=\"0\"/></Canvas>";
						break;
				}

				// Holds the markup of the matched case, or the empty string.
				return returnString;
			}
		}

		public class Content
		{
			/// <summary>
			/// Chooses the template in GetMainContentXaml. BlogEntry has no case there, so passing
			/// it returns an empty string.
			/// </summary>
			public enum contentType
			{
				Main = 1,
				Media = 2,
				Teaser = 3,
				BlogEntry = 4,
				BlogComment = 5
			}

			/// <summary>
			/// The underlying numbers are used directly as pixel widths. A cast to int writes them
			/// into the markup, so changing a value here changes the rendered width.
			/// </summary>
			public enum contentWidth
			{
				Full = 757,
				Small = 538
			}

			/// <summary>
			/// Convenience form for callers that need no link id: it forwards with linkNodeId 0. A
			/// Teaser built through it gets Tag="0", and a BlogComment gets names ending in 0.
			/// </summary>
			public static string GetMainContentXaml(contentType type, string headline, string content, string selectedColour, contentWidth width)
			{
				return GetMainContentXaml(type, headline, content, selectedColour, width, 0);
			}

			/// <summary>
			/// Builds one content panel by type. Which parameters are used depends on the case:
			/// Main uses width and selectedColour, Media uses content, width and selectedColour,
			/// Teaser uses linkNodeId and selectedColour, and BlogComment uses linkNodeId and
			/// selectedColour.
			/// </summary>
			public static string GetMainContentXaml(contentType type, string headline, string content, string selectedColour, contentWidth width, int linkNodeId)
			{
				// Returned unchanged when type matches no case, for example BlogEntry.
				string returnString = "";

				switch (type)
				{
					// The panel sits at a fixed 148,130 margin, and its Width comes from the enum:
					// Full gives Width="757" and Small gives Width="538".
					case contentType.Main:
						// The named elements (MainContentHeadline, MainContentGrid,
						// ScrollbarButTop, ScrollbarButBottom, ScrollbarThumb) are the handles a
						// name lookup on the parsed tree finds, so renaming them breaks any such
						// lookup. MainContentGrid is clipped to the rectangle 10,20,720,420, so
						// children placed outside it are hidden. Both arrow paths on the thumb use
						// Fill "#" plus selectedColour, with no "FF" prefix.
						returnString = @"
						<Grid xmlns=""http://schemas.microsoft.com/client/2007"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" x:Name=""MainContent"" Margin=""148,130,0,0"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"" Width=""" + (int)width + @""">
							<Rectangle HorizontalAlignment=""Stretch"" Margin=""-6,-20,-7,0"" Height=""500"" VerticalAlignment=""Top"" RadiusX=""5"" RadiusY=""5"">
								<Rectangle.Fill>
								<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
									<GradientStop Color=""#BBEAEAEA""/>
										<GradientStop Color=""#BBC0C0C0"" Offset=""1""/>
									</LinearGradientBrush>
								</Rectangle.Fill>
							</Rectangle>
							<Rectangle HorizontalAlignment=""Stretch"" Margin=""0,0,0,0"" Height=""25"" VerticalAlignment=""Top"" RadiusX=""0"" RadiusY=""0"">
								<Rectangle.Fill>
									<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
										<GradientStop Color=""#FF353535""/>
										<GradientStop Color=""#FF000000"" Offset=""1""/>
									</LinearGradientBrush>
								</Rectangle.Fill>
							</Rectangle>
							<TextBlock HorizontalAlignment=""Left"" Margin=""12,6,0,3"" x:Name=""MainContentHeadline"" FontFamily=""Verdana"" VerticalAlignment=""Stretch"" Width=""Auto"" Foreground=""#FFFFFFFF"" TextWrapping=""Wrap""></TextBlock>
							<Grid x:Name=""MainContentGrid"">
								<Grid.Clip>
									<RectangleGeometry Rect=""10,20,720,420"" />
								</Grid.Clip>
							</Grid>
							<Grid x:Name=""Scrollbar"" Width=""22"" HorizontalAlignment=""Right"" Margin=""0,60,0,-912"" VerticalAlignment=""Top"">
								<Path Height=""338"" HorizontalAlignment=""Center"" Margin=""3.5,2,3.5,4.19899988174438"" VerticalAlignment=""Stretch"" Stretch=""Fill"" Stroke=""#33000000"" Data=""M930.5,126 L930.5,456.80054"" />
								<Ellipse Height=""8"" HorizontalAlignment=""Center"" Margin=""0,0,0,0"" x:Name=""ScrollbarButTop"" VerticalAlignment=""Top"" Width=""8"">
									<Ellipse.Fill>
										<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
											<GradientStop Color=""#FF4D4D4D""/>
											<GradientStop Color=""#FF000000"" Offset=""1""/>
										</LinearGradientBrush>
									</Ellipse.Fill>
								</Ellipse>
								<Ellipse Height=""8"" HorizontalAlignment=""Center"" Margin=""0,0,0,0"" x:Name=""ScrollbarButBottom"" VerticalAlignment=""Bottom"" Width=""8"">
									<Ellipse.Fill>
										<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
											<GradientStop Color=""#FF4D4D4D""/>
											<GradientStop Color=""#FF000000"" Offset=""1""/>
										</LinearGradientBrush>
									</Ellipse.Fill>
								</Ellipse>
								<Canvas x:Name=""ScrollbarThumb"" Height=""20"" Margin=""1,0,1,0"" VerticalAlignment=""Top"" >
									<Ellipse Height=""20"" Width=""20"">
										<Ellipse.Fill>
											<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
												<GradientStop Color=""#FF525252"" Offset=""0""/>
												<GradientStop Color=""#FF000000"" Offset=""1""/>
											</LinearGradientBrush>
										</Ellipse.Fill>
									</Ellipse>
									<Path Height=""6"" Width=""6"" Stretch=""Fill"" RenderTransformOrigin=""0.5,0.5"" Data=""M57.25,-27.25 L73,-27.25 L73,-13.25 z"" Fill=""#" + selectedColour + @""" Canvas.Left=""7"" Canvas.Top=""9"">
										<Path.RenderTransform>
											<TransformGroup>
												<ScaleTransform/>
												<SkewTransform/>
												<RotateTransform Angle=""135""/>
												<TranslateTransform/>
											</TransformGroup>
										</Path.RenderTransform>
									</Path>
									<Path Height=""6"" Width=""6"" Fill=""#" + selectedColour + @""" Stretch=""Fill"" RenderTransformOrigin=""0.5,0.5"" Data=""M57.25,-27.25 L73,-27.25 L73,-13.25 z"" Canvas.Left=""7"" Canvas.Top=""5"">
										<Path.RenderTransform>
											<TransformGroup>
												<ScaleTransform/>
												<SkewTransform/>
												<RotateTransform Angle=""-45""/>
												<TranslateTransform/>
											</TransformGroup>
										</Path.RenderTransform>
									</Path>
								</Canvas>
							</Grid>
						</Grid>";
						break;
					// Media chooses between a still image and a video player by looking at the
					// content string.
					case contentType.Media:
						// IndexOf here is an ordinal, case-sensitive substring test anywhere in
						// content. "a.png" and "x.jpg?v" go to the image branch, while "A.PNG" or
						// ".jpeg" go to the video branch. A null content throws
						// NullReferenceException before any markup is built.
						if (content.IndexOf(".png") > -1 || content.IndexOf(".jpg") > -1)
						{
							// Both Media branches widen the grid by 9 past the enum width: Small
							// gives 538 + 9 = 547 and Full gives 757 + 9 = 766. content is
							// inserted as the Image Source exactly as given.
							returnString = @"
							<Grid xmlns=""http://schemas.microsoft.com/client/2007"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" Margin=""0,0,0,0"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"" Width=""" + ((int)width + 9) + @""" Height=""Auto"" x:Name=""MovieLayer"">
								<Rectangle HorizontalAlignment=""Stretch"" Margin=""1,0,-5,15"" VerticalAlignment=""Stretch"" RadiusX=""5"" RadiusY=""5"">
									<Rectangle.Fill>
										<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
											<GradientStop Color=""#BBC0C0C0""/>
											<GradientStop Color=""#BBC0C0C0"" Offset=""1""/>
										</LinearGradientBrush>
									</Rectangle.Fill>
								</Rectangle>
								<Image Margin=""15,15,10,32"" Width=""Auto"" Source=""" + content + @"""/>
							</Grid>";
						}
						else
						{
							// The video branch builds a MediaElement named Movie with AutoPlay
							// False and content as its Source. A PlayButton grid holds a visible
							// Play canvas and a Pause grid that starts Collapsed. Here the colour
							// follows "#FF", so selectedColour must be the six-digit RGB part
							// only. For example, "FF0000" gives "#FFFF0000", while an eight-digit
							// value would produce ten hex digits.
							returnString = @"
							<Grid xmlns=""http://schemas.microsoft.com/client/2007"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" Margin=""0,0,0,0"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"" Width=""" + ((int)width + 9) + @""" Height=""Auto"" x:Name=""MovieLayer"">
								<Rectangle HorizontalAlignment=""Stretch"" Margin=""1,0,-5,15"" VerticalAlignment=""Stretch"" RadiusX=""5"" RadiusY=""5"">
									<Rectangle.Fill>
										<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
											<GradientStop Color=""#BBC0C0C0""/>
											<GradientStop Color=""#BBC0C0C0"" Offset=""1""/>
										</LinearGradientBrush>
									</Rectangle.Fill>
								</Rectangle>
								<Grid Height=""39"" x:Name=""PlayButton"" HorizontalAlignment=""Center"" VerticalAlignment=""Bottom"" Margin=""0,0,0,28"" Cursor=""Hand"">
									<Ellipse HorizontalAlignment=""Right"" Margin=""0,0,0,0"" VerticalAlignment=""Stretch"" Width=""40"">
										<Ellipse.Fill>
											<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
												<GradientStop Color=""#FF000000"" Offset=""1""/>
												<GradientStop Color=""#FF515151"" Offset=""0""/>
											</LinearGradientBrush>
										</Ellipse.Fill>
									</Ellipse>
									<Ellipse HorizontalAlignment=""Right"" Margin=""0,0,3,0"" VerticalAlignment=""Center"" Width=""34"" Height=""34"" RenderTransformOrigin=""0.5,0.5"">
										<Ellipse.Fill>
											<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
												<GradientStop Color=""#FF000000"" Offset=""1""/>
												<GradientStop Color=""#FF515151"" Offset=""0""/>
											</LinearGradientBrush>
										</Ellipse.Fill>
										<Ellipse.RenderTransform>
											<TransformGroup>
												<ScaleTransform/>
												<SkewTransform/>
												<RotateTransform Angle=""-180""/>
												<TranslateTransform/>
											</TransformGroup>
										</Ellipse.RenderTransform>
									</Ellipse>
									<Canvas x:Name=""Play"">
										<Path Stretch=""Fill"" RenderTransformOrigin=""0.5,0.5"" Data=""M57.25,-27.25 L73,-27.25 L73,-13.25 z"" Fill=""#FF" + selectedColour + "\" Height=\"15\" HorizontalAlignment=\"Left\" Margin=\"9.125,12.625,0,12.375\" VerticalAlignment=\"Stretch\" Width=\"15\"><Path.RenderTransform><TransformGroup><ScaleTransform/><SkewTransform/><RotateTransform Angle=\"45\"/><TranslateTransform/></TransformGroup></Path.RenderTransform></Path>" +
		@"
									</Canvas>
									<Grid  HorizontalAlignment=""Stretch"" Margin=""14,14.625,13.9169998168945,12.375"" VerticalAlignment=""Stretch"" Width=""12.083"" x:Name=""Pause"" Visibility=""Collapsed"">
										<Rectangle Fill=""#FF" + selectedColour + @""" HorizontalAlignment=""Left"" Margin=""0,0,0,0"" VerticalAlignment=""Stretch"" Width=""4.583"" RadiusX=""0"" RadiusY=""0"" Stroke=""#FF000000"" StrokeThickness=""0""/>
										<Rectangle Fill=""#FF" + selectedColour + @""" HorizontalAlignment=""Right"" Margin=""0,0,0,0"" VerticalAlignment=""Stretch"" Width=""4.583"" RadiusX=""0"" RadiusY=""0"" Stroke=""#FF000000"" StrokeThickness=""0""/>
									</Grid>
								</Grid>
								<MediaElement AutoPlay=""False"" Margin=""15,15,10,80"" x:Name=""Movie"" Source=""" + content + @""" VerticalAlignment=""Top"" Cursor=""Hand""/>
							</Grid>";
						}
						// Both Media branches end here. The result is never empty for Media,
						// whatever content holds, as long as content is not null.
						break;
					// The Teaser carries linkNodeId in the Tag of its TeaserLink canvas, so
					// whatever handles a click on that canvas can read which node it points to.
					case contentType.Teaser:
						// The headline and body are not filled in here. TeaserHeadline holds the
						// literal "Headline" and TeaserTextGrid is empty. The negative right
						// margin of -667 and the negative margins on the background rectangle
						// position it relative to the surrounding layout, so changing them moves
						// the teaser. "Read more" uses "#FF" plus selectedColour, like the Media
						// case.
						returnString = @"
						<Grid xmlns=""http://schemas.microsoft.com/client/2007"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" x:Name=""Teaser"" Margin=""0,130,-667,0"" Height=""Auto"" Width=""Auto"" VerticalAlignment=""Top"" HorizontalAlignment=""Center"">
							<Grid Margin=""0,0,0,0"">
								<Grid Height=""Auto"" Margin=""0,0,0,0"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"" Width=""Auto"">
									<Rectangle HorizontalAlignment=""Stretch"" Margin=""-9,-20,-6,-53"" VerticalAlignment=""Stretch"" RadiusX=""5"" RadiusY=""5"" Fill=""#BB848484""/>
									<TextBlock x:Name=""TeaserHeadline"" FontFamily=""Verdana"" FontWeight=""Bold"" HorizontalAlignment=""Left"" Margin=""5,-4,0,3"" VerticalAlignment=""Stretch"" Foreground=""#FFFFFFFF"" Width=""160"" TextWrapping=""Wrap"" Text=""Headline""></TextBlock>
									<Grid Margin=""5,17,12,0"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"" x:Name=""TeaserTextGrid"">
									</Grid>
									<Canvas x:Name=""TeaserLink"" Tag=""" + linkNodeId + @""" Height=""25"" Margin=""0,0,10,-46"" Cursor=""Hand"" Width=""80"" VerticalAlignment=""Bottom"" HorizontalAlignment=""Right"">
										<Rectangle Height=""26"" HorizontalAlignment=""Right"" Margin=""-6,-6,0,0"" VerticalAlignment=""Bottom"" Width=""90"" RadiusX=""13"" RadiusY=""13"">
											<Rectangle.Fill>
												<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
													<GradientStop Color=""#FF000000"" Offset=""0.388""/>
													<GradientStop Color=""#FF5C5C5C""/>
												</LinearGradientBrush>
											</Rectangle.Fill>
										</Rectangle>
										<TextBlock Height=""Auto"" Margin=""8,0,0,0"" VerticalAlignment=""Bottom"" FontFamily=""Verdana"" Text=""Read more"" TextWrapping=""Wrap"" Foreground=""#FF" + selectedColour + @""" HorizontalAlignment=""Right""/>
									</Canvas>		
								</Grid>
							</Grid>
						</Grid>";
						break;
					// Each comment panel has a fixed Width of 770 whatever the width argument is,
					// and every x:Name ends in linkNodeId.
					case contentType.BlogComment:
						// The suffix keeps names distinct across several comments when their ids
						// differ. For example, linkNodeId 42 gives CommentLayer42, CommentBg42,
						// CommentBgHeadline42, CommentHeadline42, CommentButton42 and
						// CommentText42. Two comments with the same id would get the same names.
						// CommentText starts Collapsed with placeholder text and a MaxWidth of
						// 720. The button's three stacked paths alternate selectedColour, black
						// and selectedColour, each with the "#FF" prefix.
						returnString = @"
						<Grid xmlns=""http://schemas.microsoft.com/client/2007"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" x:Name=""CommentLayer" + linkNodeId.ToString() + @""" Width=""770"" Height=""Auto"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"" MinHeight=""51"">
							<Rectangle HorizontalAlignment=""Stretch"" Margin=""0,0,0,0"" VerticalAlignment=""Stretch"" RadiusX=""5"" RadiusY=""5"" x:Name=""CommentBg" + linkNodeId.ToString() + @""">
								<Rectangle.Fill>
									<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
										<GradientStop Color=""#BBC0C0C0""/>
										<GradientStop Color=""#BBC0C0C0"" Offset=""1""/>
									</LinearGradientBrush>
								</Rectangle.Fill>
							</Rectangle>
							<Rectangle Height=""24"" HorizontalAlignment=""Stretch"" Margin=""10,14,10,0"" VerticalAlignment=""Top"" RadiusX=""0"" RadiusY=""0"" x:Name=""CommentBgHeadline" + linkNodeId.ToString() + @""">
								<Rectangle.Fill>
									<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
										<GradientStop Color=""#FF353535""/>
										<GradientStop Color=""#FF000000"" Offset=""1""/>
									</LinearGradientBrush>
								</Rectangle.Fill>
							</Rectangle>
							<TextBlock Text=""Headline"" HorizontalAlignment=""Left"" Margin=""50,19,0,0"" x:Name=""CommentHeadline" + linkNodeId.ToString() + @""" FontFamily=""Verdana"" VerticalAlignment=""Top"" Width=""Auto"" Foreground=""#FFFFFFFF"" TextWrapping=""Wrap""></TextBlock>
							<Grid Height=""39"" x:Name=""CommentButton" + linkNodeId.ToString() + @""" HorizontalAlignment=""Left"" VerticalAlignment=""Top"" Margin=""4,6,0,0"" Cursor=""Hand"" Width=""39"">
								<Ellipse HorizontalAlignment=""Right"" Margin=""0,0,0,0"" VerticalAlignment=""Stretch"" Width=""38"" Height=""38"">
									<Ellipse.Fill>
										<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
											<GradientStop Color=""#FF000000"" Offset=""1""/>
											<GradientStop Color=""#FF515151"" Offset=""0""/>
										</LinearGradientBrush>
									</Ellipse.Fill>
								</Ellipse>
								<Ellipse HorizontalAlignment=""Right"" Margin=""0,0,3,0"" VerticalAlignment=""Center"" Width=""32"" Height=""32"" RenderTransformOrigin=""0.5,0.5"">
									<Ellipse.Fill>
										<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
											<GradientStop Color=""#FF000000"" Offset=""1""/>
											<GradientStop Color=""#FF515151"" Offset=""0""/>
										</LinearGradientBrush>
									</Ellipse.Fill>
									<Ellipse.RenderTransform>
										<TransformGroup>
											<ScaleTransform/>
											<SkewTransform/>
											<RotateTransform Angle=""-180""/>
											<TranslateTransform/>
										</TransformGroup>
									</Ellipse.RenderTransform>
								</Ellipse>
								<Canvas Margin=""-21,-16,0,0"" HorizontalAlignment=""Center"" VerticalAlignment=""Center"">
									<Path Stretch=""Fill"" RenderTransformOrigin=""0.5,0.5"" Data=""M57.25,-27.25 L73,-27.25 L73,-13.25 z"" Fill=""#FF" + selectedColour + @""" Height=""16"" Width=""16""><Path.RenderTransform><TransformGroup><ScaleTransform/><SkewTransform/><RotateTransform Angle=""45""/><TranslateTransform/></TransformGroup></Path.RenderTransform></Path>
									<Path Stretch=""Fill"" RenderTransformOrigin=""0.5,0.5"" Data=""M57.25,-27.25 L73,-27.25 L73,-13.25 z"" Height=""12"" Width=""12"" Fill=""#FF000000"" Canvas.Left=""2"" Canvas.Top=""2""><Path.RenderTransform><TransformGroup><ScaleTransform/><SkewTransform/><RotateTransform Angle=""45""/><TranslateTransform/></TransformGroup></Path.RenderTransform></Path>
									<Path Stretch=""Fill"" RenderTransformOrigin=""0.5,0.5"" Data=""M57.25,-27.25 L73,-27.25 L73,-13.25 z"" Height=""10"" Width=""10"" Fill=""#FF" + selectedColour + @""" Canvas.Left=""3"" Canvas.Top=""3""><Path.RenderTransform><TransformGroup><ScaleTransform/><SkewTransform/><RotateTransform Angle=""45""/><TranslateTransform/></TransformGroup></Path.RenderTransform></Path>
								</Canvas>
							</Grid>
							<TextBlock x:Name=""CommentText" + linkNodeId.ToString() + @""" FontFamily=""Verdana""  Height=""Auto"" Width=""Auto"" MaxWidth=""720"" HorizontalAlignment=""Left"" Margin=""20,50,0,20"" VerticalAlignment=""Top"" Text=""TextBlock"" TextWrapping=""Wrap"" Visibility=""Collapsed""/>
						</Grid>";
						// The last handled case. Any type after BlogComment in the switch order,
						// or not listed at all, falls through to the empty default.
						break;
				}

				// Returns the chosen template, or "" when the switch matched nothing.
				return returnString;
			}
		}

		/// <summary>
		/// Takes no inputs, so every call returns identical markup for the comment entry form.
		/// </summary>
		public class Comment
		{

			/// <summary>
			/// Produces a fixed 770 by 281 grid at margin 142,622 holding Name, Email, Headline and
			/// Comment text boxes. The boxes are found through their x:Name values CommentAddName,
			/// CommentAddEmail, CommentAddHeadline and CommentAddComment, plus the CommentAddButton
			/// grid. The Email box starts with "@" and the Comment box with "Comment", so reading
			/// the boxes without editing returns those strings.
			/// </summary>
			public static string AddCommentXaml()
			{
				// String.Format treats braces as placeholders. The template has none, so the ""
				// argument is not used and the text comes back unchanged. Adding a literal '{' or
				// '}' to this markup needs it doubled, as "{{" or "}}", or Format throws a
				// FormatException.
				return String.Format(@"
				<Grid xmlns=""http://schemas.microsoft.com/client/2007"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" Margin=""142, 622, 0, 0""  x:Name=""CommentAddLayer"" Width=""770"" Height=""281"" MinHeight=""51"" VerticalAlignment=""Top"" HorizontalAlignment=""Left"">
					<Rectangle HorizontalAlignment=""Stretch"" Margin=""0,0,0,0"" VerticalAlignment=""Stretch"" RadiusX=""5"" RadiusY=""5"">
						<Rectangle.Fill>
							<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
								<GradientStop Color=""#BBC0C0C0""/>
								<GradientStop Color=""#BBC0C0C0"" Offset=""1""/>
							</LinearGradientBrush>
						</Rectangle.Fill>
					</Rectangle>
					<Rectangle Height=""24"" HorizontalAlignment=""Stretch"" Margin=""10,14,10,0"" VerticalAlignment=""Top"" RadiusX=""0"" RadiusY=""0"">
						<Rectangle.Fill>
							<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
								<GradientStop Color=""#FF353535""/>
								<GradientStop Color=""#FF000000"" Offset=""1""/>
							</LinearGradientBrush>
						</Rectangle.Fill>
					</Rectangle>
					<TextBlock Text=""Add comment"" x:Name=""CommentHeadline"" HorizontalAlignment=""Left"" Margin=""20,19,0,0"" FontFamily=""Verdana"" VerticalAlignment=""Top"" Width=""Auto"" Foreground=""#FFFFFFFF"" TextWrapping=""Wrap""/>
					<TextBlock Text=""Name"" HorizontalAlignment=""Left"" Margin=""20,52,0,0"" FontFamily=""Verdana"" VerticalAlignment=""Top"" Width=""Auto"" Foreground=""#FF000000"" TextWrapping=""Wrap""/>
					<TextBlock Text=""Email"" HorizontalAlignment=""Left"" Margin=""20,80,0,0"" FontFamily=""Verdana"" VerticalAlignment=""Top"" Width=""Auto"" Foreground=""#FF000000"" TextWrapping=""Wrap""/>
					<TextBlock Text=""Headline"" HorizontalAlignment=""Left"" Margin=""20,108,0,0"" FontFamily=""Verdana"" VerticalAlignment=""Top"" Width=""Auto"" Foreground=""#FF000000"" TextWrapping=""Wrap""/>
					<TextBox x:Name=""CommentAddName"" Width=""200"" Text="""" TextWrapping=""Wrap"" HorizontalAlignment=""Left"" VerticalAlignment=""Top"" Margin=""80,50,0,0""/>
					<TextBox x:Name=""CommentAddEmail"" Width=""200"" Text=""@"" TextWrapping=""Wrap"" HorizontalAlignment=""Left"" VerticalAlignment=""Top"" Margin=""80,78,0,0""/>
					<TextBox x:Name=""CommentAddHeadline"" Width=""200"" Text="""" TextWrapping=""Wrap"" HorizontalAlignment=""Left"" VerticalAlignment=""Top"" Margin=""80,106,0,0""/>
					<TextBox x:Name=""CommentAddComment"" Width=""716"" Height=""100"" Text=""Comment"" AcceptsReturn=""True"" VerticalScrollBarVisibility=""Auto"" TextWrapping=""Wrap"" HorizontalAlignment=""Left"" VerticalAlignment=""Top"" Margin=""21,134,0,0""/>
					<Grid x:Name=""CommentAddButton"" Cursor=""Hand"">
						<Rectangle Height=""26"" HorizontalAlignment=""Right"" Margin=""0,0,10,10"" VerticalAlignment=""Bottom"" Width=""90"" RadiusX=""13"" RadiusY=""13"">
							<Rectangle.Fill>
								<LinearGradientBrush EndPoint=""0.5,1"" StartPoint=""0.5,0"">
									<GradientStop Color=""#FF000000"" Offset=""0.388""/>
									<GradientStop Color=""#FF5C5C5C""/>
								</LinearGradientBrush>
							</Rectangle.Fill>
						</Rectangle>
						<TextBlock Height=""Auto"" Margin=""0,0,42,17"" VerticalAlignment=""Bottom"" FontFamily=""Verdana"" Text=""Post"" TextWrapping=""Wrap"" Foreground=""#FFFF0000"" HorizontalAlignment=""Right""/>
					</Grid>
				</Grid>", "");
			}
		}
	}
}
