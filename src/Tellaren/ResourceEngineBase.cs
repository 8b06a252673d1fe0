/*
 * Base for a Unity component that checks its ResourceStorage asset on Awake, optionally survives
 * scene loads and hides from the hierarchy, then lets a subclass build its pool through InitPool.
 * Pool notifications go to a C# event, a serialized callback and SendMessage, in that order. The
 * generic subclass keeps one engine per type by Priority, and the other engines are destroyed.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Tellaren
{
    public abstract class ResourceEngineBase : MonoBehaviour
    {
        /// <summary>
        /// When the inspector leaves this unset, Awake replaces it with defaults, so the accessors
        /// below read it only after Awake.
        /// </summary>
        [Serializable]
        private class PoolOptions
        {
            public bool enablePool = true;
            public bool groupPool = true;            
            public bool enableNotify;
            public PoolEvent onPushBack;
            public PoolEvent onPop;            
            public string pushBackMessage = "OnPushBack";
            public string popMessage = "OnPop";
        }

        [SerializeField]
        private ResourceStorage _storage;

        [SerializeField]
        private PoolOptions _poolOptions;

        /// <summary>
        /// When several engines of one type exist, the highest value is kept; see the generic
        /// Awake.
        /// </summary>
        [SerializeField]
        private int _priority;

        [SerializeField]
        private bool _persistent = true;

        [SerializeField]
        private bool _hide = true;

        #region Attributes
        protected event OnPoolPop PoolPopHandler;
        protected event OnPoolPushBack PoolPushBackHandler;
        #endregion

        #region Properties
        protected int Priority
        {
            get { return _priority; }
        }

        protected ResourceStorage Storage
        {
            get { return _storage; }
        }

        protected bool Persistent
        {
            get { return _persistent; }
        }

        protected bool Hide
        {
            get { return _hide; }
        }

        protected bool EnablePool
        {
            get { return _poolOptions.enablePool; }
        }

        protected bool GroupPool
        {
            get { return _poolOptions.groupPool; }
        }

        protected bool EnableNotify
        {
            get { return _poolOptions.enableNotify; }
        }

        protected string PushBackMessage
        {
            get { return _poolOptions.pushBackMessage; }
        }

        protected string PopMessage
        {
            get { return _poolOptions.popMessage; }
        }
        #endregion

        #region Methods
        protected virtual void Awake()
        {
            // These checks come first, so a misconfigured engine throws before it persists, hides
            // itself or builds a pool.
            if (_storage == null) throw new NullReferenceException("ResourceStorage not found");

            if (String.IsNullOrEmpty(_storage.separator)) throw new ArgumentException("Asset separator is empty!");

            if (_poolOptions == null) _poolOptions = new PoolOptions();
            
            if (_persistent)
            {                
                DontDestroyOnLoad(gameObject);
            }

            if (_poolOptions.enablePool)
            {
                // Runs after defaults and persistence are applied, so the subclass sees the final
                // settings.
                InitPool();
            }

            if (_hide)
            {
                gameObject.hideFlags = HideFlags.HideInHierarchy;
            }
        }

        protected abstract void InitPool();

        /// <summary>
        /// Runs only when EnableNotify is on. An empty PopMessage skips the message step, and a
        /// missing receiver is not an error.
        /// </summary>
        protected virtual void OnPoolPopHandler(GameObject gameobject)
        {
            if (!EnableNotify) return;

            var onPop = PoolPopHandler;
            if (onPop != null) onPop(gameobject);

            if (_poolOptions != null)
            {
                _poolOptions.onPop.Invoke(gameobject);
            }

            if (!String.IsNullOrEmpty(PopMessage))
            {
                gameobject.SendMessage(PopMessage, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Does the same for an object returned to the pool, in the same order.
        /// </summary>
        protected virtual void OnPoolPushBackHandler(GameObject gameobject)
        {
            if (!EnableNotify) return;

            var onPushBack = PoolPushBackHandler;
            if (onPushBack != null) onPushBack(gameobject);

            if (_poolOptions != null)
            {
                _poolOptions.onPushBack.Invoke(gameobject);
            }

            if (!String.IsNullOrEmpty(PushBackMessage))
            {
                gameobject.SendMessage(PushBackMessage, SendMessageOptions.DontRequireReceiver);
            }
        }
        #endregion
    }

    public abstract class ResourceEngineBase<T> : ResourceEngineBase where T : ResourceEngineBase<T>
    {
        private static T _engine;

        protected ResourceEngineBase() : base()
        {            
        }

        protected static T Engine
        {
            get
            {
                // Unity's object test is also false for a destroyed engine, so a stale reference
                // throws here too.
                if (_engine) return _engine;

                throw new Exception("ResourceEngine hasn't been setup in scene yet");
            }
        }

        protected override void Awake()
        {
            var engines = FindObjectsOfType<T>();

            // OrderBy is stable, so with priorities 1, 5 and 5, the later 5 in the returned order
            // is kept and the other two objects are destroyed.
            _engine = engines.OrderBy(e => e.Priority).LastOrDefault();

            foreach (var engine in engines.Where(e => e != _engine))
            {
                Destroy(engine.gameObject);
            }

            // Destroy is deferred, so base setup still runs on this instance even when it was just
            // marked for destruction.
            base.Awake();
        }        
    }
}
