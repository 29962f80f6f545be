/*
 * Exposes the static members of ResHelper to Lua through xLua. __Register builds the Lua class
 * table: no instance methods, seventeen static functions, and a getter/setter pair for
 * CacheParent. Each wrapper reads its arguments from the Lua stack by position, starting at 1, and
 * calls the matching ResHelper method. It pushes any result back and returns how many values it
 * left for Lua. Any C# exception thrown during a call becomes a Lua error whose text starts with
 * "c# exception:". The ObjectTranslator for the calling state is looked up on each call that must
 * convert objects or delegates.
 */
using System;
using UnityEngine.Events;
using XLua;
namespace XLua.CSObjectWrap
{
    public class ResHelperWrap 
    {
        /// <summary>
        /// Runs once per Lua state. It must be called before Lua code touches ResHelper, because
        /// the class table it fills is the only route from Lua to these wrappers.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator is tied to this particular Lua state. It converts Lua values to C#
            // objects and delegates, and back.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ResHelper);
            // The zero counts and the empty EndObjectRegister call give ResHelper no instance-side
            // methods or properties in Lua. Only the static table filled below is usable.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // __CreateInstance is passed as the constructor, so a Lua call like ResHelper()
            // reaches that function and fails.
            Utils.BeginClassRegister(type, L, __CreateInstance, 18, 1, 1);
			// Each name registered under CLS_IDX becomes a function field on the Lua ResHelper
			// table. The name string is what Lua scripts call, so renaming it breaks existing
			// scripts.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadModel", _m_LoadModel_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "AsyncLoadModel", _m_AsyncLoadModel_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadCommon", _m_LoadCommon_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "InstantiateModel", _m_InstantiateModel_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "AsyncInstantiateModel", _m_AsyncInstantiateModel_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadEffect", _m_LoadEffect_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "InstantiateEffect", _m_InstantiateEffect_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadScene", _m_LoadScene_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PlaySound", _m_PlaySound_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "PlayBGM", _m_PlayBGM_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "StopBGM", _m_StopBGM_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "LoadTexture", _m_LoadTexture_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DestroyGameObjectNoRef", _m_DestroyGameObjectNoRef_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "DestroyGameObject", _m_DestroyGameObject_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "SetRenderOrder", _m_SetRenderOrder_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "ClearAllCache", _m_ClearAllCache_xlua_st_);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "IsNull", _m_IsNull_xlua_st_);
			
			// The getter and setter indexes let Lua read and assign ResHelper.CacheParent like a
			// plain field. Assigning from Lua runs _s_set_CacheParent, and reading runs
			// _g_get_CacheParent.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "CacheParent", _g_get_CacheParent);
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "CacheParent", _s_set_CacheParent);
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        /// <summary>
        /// The attribute marks this static method as a native-callable lua_CSFunction, so Lua can
        /// call it on ahead-of-time compiled platforms. Every wrapper below carries it for the same
        /// reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                // Always raises a Lua error, so Lua scripts can only use ResHelper's static
                // members and can never construct one.
                return LuaAPI.luaL_error(L, "ResHelper does not have a constructor!");
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            } 
        }
        
		
        
		
        
        /// <summary>
        /// Takes argument 1 as a string, loads the model through ResHelper.LoadModel, and pushes
        /// the resulting GameObject as the single return value. No argument count or type check is
        /// made here.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadModel_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                
                    
                    UnityEngine.GameObject gen_ret = ResHelper.LoadModel( LuaAPI.lua_tostring(L, 1) );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Resolves the two overloads by argument count: (url, callback) or (url). Argument 1 may
        /// be nil or a string in both cases.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_AsyncLoadModel_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The callback must be convertible to UnityAction<Object>, typically a Lua
                // function. For example, AsyncLoadModel("hero", 5) has two arguments, but 5 fails
                // this check, and the one-argument branch below also fails because the count is 2.
                // The call therefore ends in the "invalid arguments" error.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 1) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 1)) && translator.Assignable<UnityEngine.Events.UnityAction<UnityEngine.Object>>(L, 2)) 
                {
                    string _url = LuaAPI.lua_tostring(L, 1);
                    // The delegate obtained here wraps the Lua value at position 2, so ResHelper
                    // can call back into Lua when loading finishes.
                    UnityEngine.Events.UnityAction<UnityEngine.Object> _cb = translator.GetDelegate<UnityEngine.Events.UnityAction<UnityEngine.Object>>(L, 2);
                    
                    ResHelper.AsyncLoadModel( _url, _cb );
                    
                    
                    
                    // Returns zero results because AsyncLoadModel is void; the loaded object only
                    // reaches Lua through the callback.
                    return 0;
                }
                if(gen_param_count == 1&& (LuaAPI.lua_isnil(L, 1) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 1))) 
                {
                    string _url = LuaAPI.lua_tostring(L, 1);
                    
                    ResHelper.AsyncLoadModel( _url );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when no branch matched: an argument count other than 1 or 2, or types
            // that failed the checks.
            return LuaAPI.luaL_error(L, "invalid arguments to ResHelper.AsyncLoadModel!");
        }
        
        /// <summary>
        /// Calls ResHelper.LoadCommon with no arguments. Any extra Lua arguments are ignored, and
        /// nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadCommon_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                
                    
                    ResHelper.LoadCommon(  );
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Reads a path string from argument 1, gets a GameObject from ResHelper.InstantiateModel,
        /// and pushes it as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InstantiateModel_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                
                    
                    UnityEngine.GameObject gen_ret = ResHelper.InstantiateModel( LuaAPI.lua_tostring(L, 1) );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Expects three positional arguments: a resource path, a ResHelper.CheckAction delegate,
        /// and a UnityAction&lt;GameObject&gt; callback. The argument count is not checked, so a
        /// conversion failure surfaces as a C# exception turned into a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_AsyncInstantiateModel_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    string _resPath = LuaAPI.lua_tostring(L, 1);
                    ResHelper.CheckAction _check = translator.GetDelegate<ResHelper.CheckAction>(L, 2);
                    // The instantiated GameObject reaches Lua only through this callback, which is
                    // why the wrapper returns zero values.
                    UnityEngine.Events.UnityAction<UnityEngine.GameObject> _cb = translator.GetDelegate<UnityEngine.Events.UnityAction<UnityEngine.GameObject>>(L, 3);
                    
                    ResHelper.AsyncInstantiateModel( _resPath, _check, _cb );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same pattern as LoadModel: a string at position 1 in, one GameObject pushed out.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadEffect_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                
                    
                    UnityEngine.GameObject gen_ret = ResHelper.LoadEffect( LuaAPI.lua_tostring(L, 1) );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Reads the effect path from argument 1 and pushes the GameObject that
        /// ResHelper.InstantiateEffect returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InstantiateEffect_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                
                    
                    UnityEngine.GameObject gen_ret = ResHelper.InstantiateEffect( LuaAPI.lua_tostring(L, 1) );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Takes four positional arguments: scene name, progress callback receiving a float,
        /// completion callback, and a LoadSceneMode.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadScene_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    string _sceneName = LuaAPI.lua_tostring(L, 1);
                    UnityEngine.Events.UnityAction<float> _progressCb = translator.GetDelegate<UnityEngine.Events.UnityAction<float>>(L, 2);
                    UnityEngine.Events.UnityAction _completeCb = translator.GetDelegate<UnityEngine.Events.UnityAction>(L, 3);
                    // The translator converts the Lua value at position 4 into the LoadSceneMode
                    // enum. The out variable is then passed straight to ResHelper.LoadScene.
                    UnityEngine.SceneManagement.LoadSceneMode _modle;translator.Get(L, 4, out _modle);
                    
                    ResHelper.LoadScene( _sceneName, _progressCb, _completeCb, _modle );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes the string at position 1 to ResHelper.PlaySound and returns nothing. No
        /// translator is needed because only a string is read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PlaySound_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                
                    
                    ResHelper.PlaySound( LuaAPI.lua_tostring(L, 1) );
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes the string at position 1 to ResHelper.PlayBGM and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PlayBGM_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                
                    
                    ResHelper.PlayBGM( LuaAPI.lua_tostring(L, 1) );
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Calls ResHelper.StopBGM, ignoring any Lua arguments, and returns no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_StopBGM_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                
                    
                    ResHelper.StopBGM(  );
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Returns the Texture that ResHelper.LoadTexture produces for the path at position 1,
        /// pushed as a single value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadTexture_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    
                
                    
                    UnityEngine.Texture gen_ret = ResHelper.LoadTexture( LuaAPI.lua_tostring(L, 1) );
                    translator.Push(L, gen_ret);
                    return 1;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Resolves (gameObject, delay) against (gameObject) by argument count and type. Neither
        /// overload returns anything to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DestroyGameObjectNoRef_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The second argument must be a real Lua boolean. DestroyGameObjectNoRef(go, nil)
                // has a count of 2 but fails this type test, and it fails the one-argument test
                // too, so it ends in the "invalid arguments" error.
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2)) 
                {
                    UnityEngine.GameObject _transformer = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    bool _delay = LuaAPI.lua_toboolean(L, 2);
                    
                    ResHelper.DestroyGameObjectNoRef( _transformer, _delay );
                    
                    
                    
                    return 0;
                }
                // Argument 1 must be assignable to GameObject. Any other object makes both
                // branches fail, giving the "invalid arguments" error.
                if(gen_param_count == 1&& translator.Assignable<UnityEngine.GameObject>(L, 1)) 
                {
                    UnityEngine.GameObject _transformer = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    
                    ResHelper.DestroyGameObjectNoRef( _transformer );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ResHelper.DestroyGameObjectNoRef!");
        }
        
        /// <summary>
        /// Same overload resolution as DestroyGameObjectNoRef, but ResHelper.DestroyGameObject
        /// takes the GameObject by ref.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DestroyGameObject_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.GameObject>(L, 1)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2)) 
                {
                    UnityEngine.GameObject _transformer = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    bool _delay = LuaAPI.lua_toboolean(L, 2);
                    
                    // Lua has no by-reference arguments, so the ref parameter is a local copy
                    // here. Whatever ResHelper leaves in it is pushed back below.
                    ResHelper.DestroyGameObject( ref _transformer, _delay );
                    
                    
                    
                    
                    // Returns the post-call value of the ref parameter. A Lua caller must reassign
                    // it, as in go = ResHelper.DestroyGameObject(go, true), to see that value; the
                    // variable passed in is not updated.
                    translator.Push(L, _transformer);
                    return 1;
                }
                if(gen_param_count == 1&& translator.Assignable<UnityEngine.GameObject>(L, 1)) 
                {
                    UnityEngine.GameObject _transformer = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    
                    ResHelper.DestroyGameObject( ref _transformer );
                    
                    
                    
                    
                    // The one-argument overload returns the updated reference in the same way as
                    // the two-argument branch.
                    translator.Push(L, _transformer);
                    return 1;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ResHelper.DestroyGameObject!");
        }
        
        /// <summary>
        /// Reads a GameObject at position 1 and an integer order at position 2, then calls
        /// ResHelper.SetRenderOrder. There is no overload or count check.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetRenderOrder_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    UnityEngine.GameObject _go = (UnityEngine.GameObject)translator.GetObject(L, 1, typeof(UnityEngine.GameObject));
                    // xlua_tointeger converts the Lua number at position 2 to an int for the
                    // render-order argument.
                    int _renderOrder = LuaAPI.xlua_tointeger(L, 2);
                    
                    ResHelper.SetRenderOrder( _go, _renderOrder );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Calls ResHelper.ClearAllCache with no arguments and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ClearAllCache_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                
                    
                    ResHelper.ClearAllCache(  );
                    
                    
                    return 0;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Converts argument 1 to UnityEngine.Object, asks ResHelper.IsNull about it, and pushes
        /// the answer as a Lua boolean. One value is always returned on success.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsNull_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    UnityEngine.Object _go = (UnityEngine.Object)translator.GetObject(L, 1, typeof(UnityEngine.Object));
                    
                        bool gen_ret = ResHelper.IsNull( _go );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		
        
		
        
        
        /// <summary>
        /// Runs when Lua reads ResHelper.CacheParent. It pushes the current static Transform and
        /// returns one value, from the return statement after the try.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_CacheParent(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                translator.Push(L, ResHelper.CacheParent);
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
        
        /// <summary>
        /// Runs when Lua assigns ResHelper.CacheParent. The new value is the argument at position
        /// 1, converted to Transform. Returning 0 leaves nothing on the Lua stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_CacheParent(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
				ResHelper.CacheParent = (UnityEngine.Transform)translator.GetObject(L, 1, typeof(UnityEngine.Transform));
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
        
		
		
		
		
		
    }
}
