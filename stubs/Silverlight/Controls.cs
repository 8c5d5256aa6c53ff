// Stand-in for the Silverlight 2 runtime's controls, shapes and text elements
// (System.Windows.Controls, System.Windows.Shapes, System.Windows.Documents).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>A panel's children; adding sets the child's Parent, removing clears it.</summary>
    public sealed class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }
        protected override void InsertItem(int index, UIElement item) { owner.Adopt(item); base.InsertItem(index, item); }
        protected override void RemoveItem(int index) { ((FrameworkElement)this[index]).Parent = null; base.RemoveItem(index); }
        protected override void ClearItems() { foreach (FrameworkElement e in this) e.Parent = null; base.ClearItems(); }
    }

    public abstract class Panel : FrameworkElement
    {
        protected Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
        internal override IEnumerable<FrameworkElement> LogicalChildren { get { return Children.Cast<FrameworkElement>(); } }
        internal override void AddContent(object child) { Children.Add((UIElement)child); }
    }

    public class Grid : Panel { }

    /// <summary>Places children at coordinates, so it does not grow with them.</summary>
    public class Canvas : Panel
    {
        internal override double MeasureHeight() { return 0; }
    }

    public class StackPanel : Panel
    {
        internal override double MeasureHeight()
        {
            return LogicalChildren.Where(c => c.Visibility == Visibility.Visible).Sum(c => c.ActualHeight + c.Margin.Top + c.Margin.Bottom);
        }
    }

    public abstract class Control : FrameworkElement
    {
        public FontFamily FontFamily { get { return InheritedFontFamily(); } set { fontFamily = value; } }
        public double FontSize { get { return InheritedFontSize(); } set { fontSize = value; } }
        public Brush Foreground { get; set; }
    }

    public class UserControl : Control
    {
        protected UIElement Content { get { return content; } set { SetContent(value); } }
    }

    public class ScrollViewer : Control
    {
        /// <summary>
        /// Content must be a UIElement here, while Silverlight's ScrollViewer accepts any object as
        /// content.
        /// </summary>
        public object Content { get { return content; } set { SetContent((UIElement)value); } }
    }

    public class TextBox : Control
    {
        public TextBox() { Text = ""; }
        public string Text { get; set; }
        public int SelectionStart { get; set; }
    }

    public sealed class TextBlock : FrameworkElement
    {
        public TextBlock() { Inlines = new InlineCollection(); TextWrapping = TextWrapping.NoWrap; }
        public InlineCollection Inlines { get; private set; }
        /// <summary>The runs' text, a line break as "\n"; setting it replaces the inlines with one run.</summary>
        public string Text
        {
            get { return string.Concat(Inlines.Select(i => i is Run ? ((Run)i).Text : "\n")); }
            set { Inlines.Clear(); if (!string.IsNullOrEmpty(value)) Inlines.Add(new Run { Text = value }); }
        }
        public FontFamily FontFamily { get { return InheritedFontFamily(); } set { fontFamily = value; } }
        public double FontSize { get { return InheritedFontSize(); } set { fontSize = value; } }
        public Brush Foreground { get; set; }
        public TextWrapping TextWrapping { get; set; }

        internal override void AddContent(object child) { Inlines.Add((Inline)child); }

        /// <summary>Lines × FontSize × 1.2; a wrapped line takes characters × FontSize × 0.55 of the width.</summary>
        internal override double MeasureHeight()
        {
            // Heights come only from this estimate, with no glyph measurement as in Silverlight's
            // text layout, so they can differ from the real control's.
            string text = Text;
            double width = WrapWidth();
            int lines = 0;
            foreach (string line in text.Split('\n'))
                lines += TextWrapping == TextWrapping.Wrap && width > 0 ? Math.Max(1, (int)Math.Ceiling(line.Length * FontSize * 0.55 / width)) : 1;
            return text == "" ? 0 : lines * FontSize * 1.2;
        }
    }

    public sealed class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public enum MediaElementState { Playing, Paused, Stopped }

    public sealed class MediaElement : FrameworkElement
    {
        public MediaElement() { AutoPlay = true; CurrentState = MediaElementState.Stopped; }
        public Uri Source { get; set; }
        public bool AutoPlay { get; set; }
        public MediaElementState CurrentState { get; private set; }
        /// <summary>
        /// Play and Pause set CurrentState at once, with no media opened and no CurrentStateChanged
        /// event, while in Silverlight the state changes as the media loads and plays.
        /// </summary>
        public void Play() { CurrentState = MediaElementState.Playing; }
        public void Pause() { CurrentState = MediaElementState.Paused; }
    }
}

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement { }
    public sealed class Rectangle : Shape { }
    public sealed class Ellipse : Shape { }
    public sealed class Path : Shape { }
}

namespace System.Windows.Documents
{
    public sealed class InlineCollection : Collection<Inline> { internal InlineCollection() { } }

    public abstract class Inline : DependencyObject
    {
        protected Inline() { FontWeight = FontWeights.Normal; FontStyle = FontStyles.Normal; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
        public TextDecorationCollection TextDecorations { get; set; }
        public Brush Foreground { get; set; }
    }

    public sealed class Run : Inline
    {
        public Run() { Text = ""; }
        public string Text { get; set; }
    }

    public sealed class LineBreak : Inline { }
}
