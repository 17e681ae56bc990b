// Stand-in for the audio middleware (FMODUnity): plays nothing, keeps each one-shot event it was asked for.
using System.Collections.Generic;

namespace FMODUnity
{
    public struct EventReference
    {
        public string Path;
    }

    public static class RuntimeManager
    {
        public static readonly List<EventReference> PlayedOneShots = new List<EventReference>();

        public static void PlayOneShot(EventReference eventReference) => PlayedOneShots.Add(eventReference);
    }
}
