// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage, which MonoGame does not have. This
// machine has one storage device, always connected and chosen at once (no selector is shown);
// a container is a real folder named after it under the user's local data folder
// (Environment.SpecialFolder.LocalApplicationData), and its files are real files there.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// One always-connected device opens each container as a folder under the local application
    /// data folder; every Begin call finishes before it returns, and its End call casts the result
    /// back.
    /// </summary>
    public sealed class StorageDevice
    {
        static readonly StorageDevice thisMachine = new StorageDevice();

        StorageDevice()
        {
        }

        public bool IsConnected { get { return true; } }

        /// <summary>
        /// The callback is never called, unlike XNA, which calls it on completion.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return new CompletedResult(thisMachine, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                                                         Environment.SpecialFolderOption.Create);
            string folder = Path.Combine(localData, displayName);
            Directory.CreateDirectory(folder);
            return new CompletedResult(new StorageContainer(folder), state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }

        // Everything here finishes before Begin... returns.
        sealed class CompletedResult : IAsyncResult
        {
            public readonly object Value;
            readonly object state;
            readonly ManualResetEvent done = new ManualResetEvent(true);

            public CompletedResult(object value, object state)
            {
                Value = value;
                this.state = state;
            }

            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return done; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        /// <summary>
        /// Empty, unlike XNA, where disposing commits the container's files.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
