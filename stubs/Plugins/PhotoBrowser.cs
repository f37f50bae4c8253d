// Stands in for Stormlion.PhotoBrowser: shows the photos on the phone's screen, one "[photo] <url>" line each on Console.Out.
using System;
using System.Collections.Generic;

namespace Stormlion.PhotoBrowser
{
    public class Photo
    {
        public string URL { get; set; }
    }

    public class PhotoBrowser
    {
        public List<Photo> Photos { get; set; } = new List<Photo>();
        public Action<int> ActionButtonPressed { get; set; }
        public bool EnableGrid { get; set; }

        public void Show() => Photos.ForEach(photo => Console.Out.WriteLine($"[photo] {photo.URL}"));

        // A shown photo is a line already written, so closing leaves nothing to take down.
        public static void Close() { }
    }
}
