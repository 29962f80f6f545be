/*
 * Relays Unity's Update, FixedUpdate and LateUpdate to three callbacks supplied through InitLua,
 * skipping any that is null. It exposes the most recently awakened instance as Singleton.
 */
using System;
using UnityEngine;


    public class LuaUpdateManager : MonoBehaviour
    {
        private Action luaUpdate;
        private Action luaFixedUpdate;
        private Action luaLateUpdate;

        private static LuaUpdateManager _instance;

        public static LuaUpdateManager Singleton
        {
            get => _instance;
            // The setter is empty, so assignments to Singleton are discarded and only Awake sets
            // the instance.
            private set { }
        }

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Each call replaces all three callbacks, so passing null for one stops that loop's
        /// callback.
        /// </summary>
        public void InitLua(Action luaUpdate, Action luaFixedUpdate, Action luaLateUpdate)
        {
            this.luaUpdate = luaUpdate;
            this.luaFixedUpdate = luaFixedUpdate;
            this.luaLateUpdate = luaLateUpdate;
        }

        private void Update()
        {
            if (luaUpdate != null)
            {
                luaUpdate();
            }
        }

        private void FixedUpdate()
        {
            if (luaFixedUpdate != null)
            {
                luaFixedUpdate();
            }
        }

        private void LateUpdate()
        {
            if (luaLateUpdate != null)
            {
                luaLateUpdate();
            }
        }
    }
