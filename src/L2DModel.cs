/*
 * Drives a Live2D model from assets assigned in the Unity inspector. Awake loads the model binary
 * first, then textures, pose, named motions, named expressions and physics, each only when its
 * asset is present. Every frame, Update places the canvas in world space, applies the main motion,
 * eye blinking, physics and pose to the model's parameters, then updates the model. Drawing
 * happens either in Update or in OnRenderObject, depending on the model's render mode. StartMotion
 * plays a loaded motion by name through the main motion manager.
 */
using System;
using System.Collections.Generic;
using live2d;
using live2d.framework;
using UnityEngine;
using Object = UnityEngine.Object;


    public class L2DModel : MonoBehaviour
    {
        public TextAsset mocFile;
        public TextAsset physicsFile;
        public TextAsset poseFiles;
        public List<Texture2D> textureFiles;
        public List<TextAsset> motionsFiles;
        public List<TextAsset> expressionsFiles;

        protected Dictionary<string, AMotion> expressions = new Dictionary<string, AMotion>();
        protected Dictionary<string, AMotion> motions = new Dictionary<string, AMotion>();

        protected Live2DModelUnity live2DModel;
        protected L2DMotionManager mainMotionManager = new L2DMotionManager();
        protected L2DMotionManager expressionManager = new L2DMotionManager();
        protected L2DPhysics physics;
        protected L2DPose pose;
        protected EyeBlinkMotion eyeBlink = new EyeBlinkMotion();

        private Matrix4x4 live2DCanvasPos;

        private void Awake()
        {
            // L2D 数据没有配置
            if (mocFile == null)
            {
                // Without the model binary nothing else is loaded and live2DModel stays null, so
                // Update and OnRenderObject return early and StartMotion finds no motions.
                Debug.LogError("L2D模型数据为空:" + gameObject.name);
                return;
            }

            // The model must exist before textures are attached, since loadTexture writes into it
            // by slot index; null entries are skipped but keep their index, so list entry i always
            // goes to slot i.
            loadModelData(mocFile.bytes);
            if (textureFiles != null)
            {
                for (int i = 0; i < textureFiles.Count; i++)
                {
                    if (textureFiles[i] != null)
                    {
                        loadTexture(i, textureFiles[i]);
                    }
                }
            }

            if (poseFiles != null)
            {
                loadPose(poseFiles.bytes);
            }

            if (motionsFiles != null)
            {
                for (int i = 0; i < motionsFiles.Count; i++)
                {
                    if (motionsFiles[i] != null)
                    {
                        // Motions are keyed by asset name with every ".mtn" removed, so "idle.mtn"
                        // becomes "idle"; a duplicate key makes Dictionary.Add throw, which stops
                        // the rest of Awake, including physics loading.
                        loadMotion(motionsFiles[i].name.Replace(".mtn", ""), motionsFiles[i].bytes);
                    }
                }
            }

            if (expressionsFiles != null)
            {
                for (int i = 0; i < expressionsFiles.Count; i++)
                {
                    if (expressionsFiles[i] != null)
                    {
                        // Expressions keep the full asset name with no suffix stripped, and a
                        // duplicate name throws here as well.
                        loadExpression(expressionsFiles[i].name, expressionsFiles[i].bytes);
                    }
                }
            }


            if (physicsFile != null)
            {
                loadPhysics(physicsFile.bytes);
            }
        }

        public void StartMotion(string name, int priority)
        {
            AMotion motion;
            if (motions.TryGetValue(name, out motion))
            {
                // Fade times are set on the stored motion object itself, so each call sets them to
                // 1000 for that motion; an unknown name is silently ignored.
                motion.setFadeIn(1000);
                motion.setFadeOut(1000);
                mainMotionManager.setReservePriority(priority);
                mainMotionManager.startMotionPrio(motion, priority);
            }
        }

        private void loadModelData(byte[] data)
        {
            live2DModel = Live2DModelUnity.loadModel(data);
            live2DModel.saveParam();
            // The error check runs after saveParam; on error only the log is written and the
            // canvas matrix is left unset.
            if (Live2D.getError() != Live2D.L2D_NO_ERROR)
            {
                Debug.LogError("Error : Failed to loadModelData().");
                return;
            }

            float width = live2DModel.getCanvasWidth();
            // Ortho with bottom=width and top=0 flips the y axis so canvas y grows downward, and
            // width serves for both axes; for width 1280, canvas point (0,0) maps to the top-left
            // corner (-1,1) and (1280,1280) maps to (1,-1).
            live2DCanvasPos = Matrix4x4.Ortho(0, width, width, 0, -50.0f, 50.0f);
        }

        private void loadTexture(int no, Texture2D tex)
        {
            live2DModel.setTexture(no, tex);
        }

        private AMotion loadMotion(string name, byte[] data)
        {
            Live2DMotion motion = Live2DMotion.loadMotion(data);

            if (name != null)
            {
                motions.Add(name, motion);
            }

            return motion;
        }

        private void loadExpression(string name, byte[] data)
        {
            this.expressions.Add(name, L2DExpressionMotion.loadJson(data));
        }

        private void loadPose(byte[] data)
        {
            pose = L2DPose.load(data);
        }

        private void loadPhysics(byte[] data)
        {
            physics = L2DPhysics.load(data);
        }

        private void Update()
        {
            if (live2DModel == null)
            {
                return;
            }

            // The canvas matrix is rebuilt every frame and combined with the transform's
            // localToWorldMatrix, so moving, scaling or rotating the GameObject moves the drawn
            // model.
            float width = live2DModel.getCanvasWidth();
            Matrix4x4 canvasMatrix = Matrix4x4.Ortho(0, width, width, 0, -50.0f, 50.0f);
            Matrix4x4 unityMatrix = transform.localToWorldMatrix * canvasMatrix;
            live2DModel.setMatrix(unityMatrix);
            mainMotionManager.updateParam(live2DModel);

            // まばたき
            eyeBlink.setInterval(1000);
            // Blink settings are reapplied with the same constants every frame before setParam
            // writes the eye parameters into the model.
            eyeBlink.setEyeMotion(100, 100, 100);
            eyeBlink.setParam(live2DModel);

            // Physics and pose run after the motion and blink steps, and update() runs only after
            // all of them, so the computed frame reflects every parameter written above.
            if (physics != null)
            {
                physics.updateParam(live2DModel);
            }

            if (pose != null)
            {
                pose.updateParam(live2DModel);
            }

            live2DModel.update();
            // Render mode 1 draws here and mode 0 draws in OnRenderObject, so each frame draws
            // once for those two modes and not at all for any other value.
            if (live2DModel.getRenderMode() == 1)
            {
                live2DModel.draw();
            }
        }

        void OnRenderObject()
        {
            if (live2DModel == null)
            {
                return;
            }

            if (live2DModel.getRenderMode() == 0)
            {
                live2DModel.draw();
            }
        }
    }
