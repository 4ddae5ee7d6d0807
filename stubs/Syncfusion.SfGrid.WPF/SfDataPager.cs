// Stand-in for the Syncfusion SfDataPager (not served here): pages its Source into PagedSource.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.UI.Xaml.Controls.DataPager
{
    public class SfDataPager : StackPanel
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(nameof(Source), typeof(object),
            typeof(SfDataPager), new PropertyMetadata(null, (d, e) => ((SfDataPager)d).SourceChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register(nameof(PageSize), typeof(int),
            typeof(SfDataPager), new PropertyMetadata(100, (d, e) => ((SfDataPager)d).ShowPage(0)));
        public static readonly DependencyProperty PagedSourceProperty = DependencyProperty.Register(nameof(PagedSource), typeof(IEnumerable),
            typeof(SfDataPager));

        private readonly TextBlock pageText = new TextBlock { Margin = new Thickness(10, 0, 10, 0), VerticalAlignment = VerticalAlignment.Center };
        private int page;

        public SfDataPager()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Center;
            // Only previous and next buttons and a "page / pages" text are built in this stub,
            // whereas the Syncfusion pager also offers first, last and numbered page buttons.
            var previous = new Button { Content = "<", Width = 30 };
            var next = new Button { Content = ">", Width = 30 };
            previous.Click += (s, e) => ShowPage(page - 1);
            next.Click += (s, e) => ShowPage(page + 1);
            Children.Add(previous);
            Children.Add(pageText);
            Children.Add(next);
        }

        public object Source { get => GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public int PageSize { get => (int)GetValue(PageSizeProperty); set => SetValue(PageSizeProperty, value); }
        public IEnumerable PagedSource { get => (IEnumerable)GetValue(PagedSourceProperty); set => SetValue(PagedSourceProperty, value); }

        private void SourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldList) oldList.CollectionChanged -= SourceCollectionChanged;
            if (newValue is INotifyCollectionChanged newList) newList.CollectionChanged += SourceCollectionChanged;
            ShowPage(0);
        }

        private void SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) =>
            Dispatcher.BeginInvoke(() => ShowPage(page));

        private void ShowPage(int number)
        {
            var items = (Source as IEnumerable)?.Cast<object>().ToList() ?? new System.Collections.Generic.List<object>();
            int size = Math.Max(PageSize, 1);
            int pages = Math.Max((items.Count + size - 1) / size, 1);
            page = Math.Clamp(number, 0, pages - 1);
            PagedSource = new ObservableCollection<object>(items.Skip(page * size).Take(size));
            pageText.Text = $"{page + 1} / {pages}";
        }
    }
}
