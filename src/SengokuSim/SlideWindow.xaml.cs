/*
 * Plays a slideshow dialog in which a DispatcherTimer shows each pair of image path and caption
 * for three seconds. After the last slide, or on a Skip click, the window closes with DialogResult
 * true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SengokuSim;
/// <summary>
/// SlideWindow.xaml の相互作用ロジック
/// </summary>
public partial class SlideWindow : Window
{
    private List<(string imagePath, string text)> slides;
    private int currentIndex = 0;
    private DispatcherTimer timer;

    public SlideWindow(List<(string imagePath, string text)> slides)
    {
        InitializeComponent();
        this.slides = slides;
        // The first slide shows at once, before the timer starts. An empty list throws here, since
        // index 0 is read.
        ShowSlide(currentIndex);

        timer = new DispatcherTimer();
        timer.Interval = TimeSpan.FromSeconds(3); // 3 秒ごと
        timer.Tick += Timer_Tick;
        timer.Start();
        Closed += (s, e) => timer.Stop(); // 閉じるボタンで閉じたときもタイマーを止める
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        currentIndex++;
        // With three slides, the first two ticks move to indexes 1 and 2, and the third reaches 3
        // and closes, so the last slide also stays three seconds.
        if (currentIndex >= slides.Count)
        {
            timer.Stop();
            DialogResult = true; // 表示終了
            Close();
            return;
        }
        ShowSlide(currentIndex);
    }

    private void ShowSlide(int index)
    {
        // Each path is taken as a relative URI.
        SlideImage.Source = new BitmapImage(new Uri(slides[index].imagePath, UriKind.Relative));
        SlideText.Text = slides[index].text;
    }

    private void Skip_Click(object sender, RoutedEventArgs e)
    {
        timer.Stop();
        DialogResult = true;
        Close();
    }
}
