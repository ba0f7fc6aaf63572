/*
 * Keeps one hidden GameObject whose component passes Unity's per-frame callbacks on to registered
 * objects. Add sorts an object into up to three lists by the interfaces it implements, building
 * the singleton and its lists on first use during play, and Remove takes it back out. Each frame
 * Update first calls SystemProcess.MonoUpdate, then every IUpdateable, then a time-limited
 * round-robin slice of the IFrameUpdateable list. LateUpdate walks the ILateUpdateable list. All
 * state is static, so destroying the object empties the lists and lets a later Add build a fresh
 * instance.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using System.Diagnostics;


namespace jaldatec.system
{
  public class ActivityController : MonoBehaviour 
    {
      static ActivityController                     m_instance;

      static List<IUpdateable>                      m_updateList;
      static List<ILateUpdateable>                  m_lateUpdateList;
      static List<IFrameUpdateable>                 m_frameUpdateList;
      /// <summary>
      /// Where in m_frameUpdateList the next budgeted pass resumes; it carries over from frame to
      /// frame.
      /// </summary>
      static int                                    m_frameUpdateIndex;
      static Stopwatch                              m_smartWatch;

      static Stopwatch                              _smartWatch { get { return m_smartWatch ?? (m_smartWatch = new Stopwatch ()); } }


      #region COMMON OPERATIONS
      /// <summary>
      /// Destroys every ActivityController object in the scene, immediately when not playing,
      /// because deferred Destroy is for play mode.
      /// </summary>
      internal static void ClearAllInstances ()
            {
                foreach (var obj in FindObjectsOfType(typeof(ActivityController))) {
                    var component = obj as ActivityController;

                    if (!Application.isPlaying) {
                        DestroyImmediate(component.gameObject);
                    } else {
                        Destroy(component.gameObject);
                    }
                }
            }

      internal static void Build ()
            {
                // No controller is kept outside play mode, and any left over are removed instead.
                if(!Application.isPlaying) {
                    ClearAllInstances();
                    return;
                }
                if(m_instance != null) return;
                // Removes stray controllers so that only the new one remains.
                ClearAllInstances();
                
                SystemProcess.Build ();
                // For example, 8 processors give the name suffix " @ 8 cores", while a single core
                // adds nothing.
                int _cpu = (int)(Environment.ProcessorCount * 1);
                var gameObject = new GameObject();
                m_instance = gameObject.AddComponent<ActivityController>();
                m_instance.gameObject.name        = '\u0008' + "jaldatec.Activity" + (_cpu <= 1 ? "" : (" @ " + _cpu + " cores"));
                m_instance.gameObject.hideFlags   = HideFlags.HideInHierarchy;

                // The lists are only created here, so Add calls Build before touching them.
                m_updateList                    = new List<IUpdateable>();
                m_lateUpdateList                = new List<ILateUpdateable>();
                m_frameUpdateList               = new List<IFrameUpdateable>();
                m_frameUpdateIndex              = 0;
            }

      internal static void Add(object p_node)
            {
                if(!Application.isPlaying) return;

                Build();
                // The Contains checks keep each object in a list at most once, and an object
                // implementing two of the interfaces lands in both lists.
                if(p_node is IUpdateable && !m_updateList.Contains((IUpdateable)p_node))
                {
                    m_updateList.Add((IUpdateable)p_node);
                }
                if(p_node is ILateUpdateable && !m_lateUpdateList.Contains((ILateUpdateable)p_node))
                {
                    m_lateUpdateList.Add((ILateUpdateable)p_node);
                } 
                if(p_node is IFrameUpdateable && !m_frameUpdateList.Contains((IFrameUpdateable)p_node))
                {
                    m_frameUpdateList.Add((IFrameUpdateable)p_node);
                }
            }
            internal static void Remove(object p_node)
            {
                if(p_node is IUpdateable && m_updateList.Contains((IUpdateable)p_node))
                {
                    m_updateList.Remove((IUpdateable)p_node);
                }
                if(p_node is ILateUpdateable && m_lateUpdateList.Contains((ILateUpdateable)p_node))
                {
                    m_lateUpdateList.Remove((ILateUpdateable)p_node);
                } 
                if (p_node is IFrameUpdateable && m_frameUpdateList.Contains((IFrameUpdateable)p_node))
                {
                    m_frameUpdateList.Remove((IFrameUpdateable)p_node);
                    // Keeps the round-robin index inside the shortened list. With 3 items and
                    // index 2, removing one leaves Count 2, so the index restarts at 0.
                    if (m_frameUpdateIndex >= m_frameUpdateList.Count) m_frameUpdateIndex = 0;
                }
            }
      #endregion


      #region MONO OPERATIONS
      void OnDestroy()
            {
                // Runs when the hidden object is destroyed: it shuts down SystemProcess and clears
                // the lists and the instance, so the next Add goes through Build again.
                ClearAllInstances();
                SystemProcess.Destroy();
                m_instance = null;
                if(m_updateList != null)
                    m_updateList.Clear();
                if(m_lateUpdateList != null)
                    m_lateUpdateList.Clear();
                if(m_frameUpdateList != null)
                    m_frameUpdateList.Clear();
            }
      
            void Update()
            {
                SystemProcess.MonoUpdate();
                for(int i = 0; i < m_updateList.Count; i++)
                {
                    m_updateList[i].OnUpdate();
                }
                // Frame updates share a budget. Calls stop once more than 16 ms have passed since
                // this pass began, and at most one full lap is made. With 5 items and the index at
                // 3, an unhurried pass calls 3, 4, 0, 1, 2 and leaves the index at 3; if time runs
                // out after 3 and 4, the next frame starts at 0.
                if(m_frameUpdateList.Count > 0)
                {
                    _smartWatch.Reset ();
                    _smartWatch.Start ();
                    for(int i = 0; i < m_frameUpdateList.Count; i++)
                    {
                        if(_smartWatch.ElapsedMilliseconds > 16) break;

                        m_frameUpdateList[m_frameUpdateIndex].OnFrameUpdate();
                        m_frameUpdateIndex = (m_frameUpdateIndex+1) % m_frameUpdateList.Count;
                    }         
                }
            }

            /// <summary>
            /// Runs after every Update in the frame and calls each ILateUpdateable in registration
            /// order.
            /// </summary>
            void LateUpdate()
            {
                for(int i = 0; i < m_lateUpdateList.Count; i++)
                {
                    m_lateUpdateList[i].OnLateUpdate();
                }
            }

      #endregion
    }

}
