/*
 * Keeps a shared first-in, first-out queue of TargetUrlGroup work items. Add enqueues non-null
 * groups and raises Added after each one. When the CheckUrl app setting reads true, it first
 * screens GET groups through Company.CheckUrl. GetValidUrl dequeues until it finds a group whose
 * first URL's hash code is not yet in VisitedTargetUrlQueue.SingletonInstance, so this queue and
 * that visited set work as one piece of shared state.
 */
namespace Talrevan.SearchEngine.Core.Components
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using Talrevan.Business.ServiceInterfaces;
    using Talrevan.Client.Core.Services;

    public class AvailableTargetUrlQueue
    {
        /// <summary>
        /// Every read and write goes through Queue.Synchronized, which locks this object's
        /// SyncRoot, so the instance is cleared in place rather than replaced.
        /// </summary>
        protected Queue queue;
        private EventHandler added;
        private PropertyService ps = (PropertyService) ServiceManager.Services.GetService(typeof(PropertyService));
        
        public event EventHandler Added
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.added += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.added -= value;
            }
        }
        
        protected virtual void OnAdded(EventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // test and the call cannot leave a null to invoke.
            EventHandler handler = this.added;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        
        public AvailableTargetUrlQueue()
        {
            this.Reset();
        }
        
        public int Count
        {
            get
            {
                return Queue.Synchronized(this.queue).Count;
            }
        }
        
        public void Reset()
        {
            if (this.queue == null)
            {
                this.queue = new Queue();
            }
            Queue.Synchronized(this.queue).Clear();
        }
        
        public void Add(TargetUrlGroup url)
        {
            if (url != null)
            {
                bool checkUrl = false;
                // A missing or unparsable setting makes bool.Parse throw; the exception is
                // swallowed and checkUrl stays false, so every group is enqueued.
                try
                {
                    checkUrl = bool.Parse(ConfigurationSettings.AppSettings["CheckUrl"]);
                }
                catch
                {
                }
                // Only the group's first URL is examined; with checking on, a GET group is kept
                // only when Company.CheckUrl returns false for its path, and groups of any other
                // method skip the check.
                if (checkUrl && (url.TargetUrls[0].Method == HttpMethod.GET))
                {
                    if (!Company.CheckUrl(url.TargetUrls[0].Path))
                    {
                        Queue.Synchronized(this.queue).Enqueue(url);
                        this.OnAdded(EventArgs.Empty);
                    }
                }
                else
                {
                    Queue.Synchronized(this.queue).Enqueue(url);
                    this.OnAdded(EventArgs.Empty);
                }
            }
        }

        public TargetUrlGroup GetValidUrl()
        {
            TargetUrlGroup group;
            try
            {
                while (true)
                {
                    // An empty queue makes Dequeue throw InvalidOperationException, which the
                    // catch turns into a null result; groups already visited are dropped and the
                    // loop tries the next one.
                    group = (TargetUrlGroup) Queue.Synchronized(this.queue).Dequeue();
                    // The first URL's hash code serves as its identity. Recording it here makes
                    // later groups with the same hash get discarded. The check and the record are
                    // one step, so two workers never take the same URL.
                    lock (VisitedTargetUrlQueue.SingletonInstance)
                    {
                        if (!VisitedTargetUrlQueue.SingletonInstance.Contains(group.TargetUrls[0].GetHashCode()))
                        {
                            VisitedTargetUrlQueue.SingletonInstance.Add(group.TargetUrls[0].GetHashCode());
                            break;
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            return group;
        }
    }
}
