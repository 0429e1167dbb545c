using System;
using ELNOVO.util;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    /// The small behaviours, placed on objects of a scene of their own as Unity would.
    public class BehaviourTests
    {
        /// <summary>
        /// Each test starts from Engine.Reset so no state leaks between tests. Other exists only as
        /// a target for the scene-change test.
        /// </summary>
        static void Scene(Action build)
        {
            Engine.Reset();
            Engine.bEcho = false;
            Engine.RegisterScene("Test", build);
            Engine.RegisterScene("Other", () => new GameObject("Other"));
            Engine.LoadScene("Test");
        }

        [Fact]
        public void FollowKeepsItsOffsetFromItsTarget()
        {
            Follow follow = null;
            GameObject target = null;
            Scene(() =>
            {
                target = new GameObject("Target");
                follow = new GameObject("Camera").AddComponent<Follow>();
                follow.target = target.transform;
                follow.offset = new Vector3(0, 1, -10);
            });
            // The expected position is target plus offset: (3,2,0) + (0,1,-10) = (3,3,-10).
            target.transform.position = new Vector3(3, 2, 0);
            Engine.Frame();
            Assert.Equal(new Vector3(3, 3, -10), follow.transform.position);
            // After the target is destroyed, the follower keeps its last position and must not
            // throw over later frames.
            UnityEngine.Object.Destroy(target);
            Engine.Frame();
            Engine.Frame();
            Assert.Equal(new Vector3(3, 3, -10), follow.transform.position);
        }

        [Fact]
        public void CharacterMotionTurnsAndAnimatesByHorizontalInput()
        {
            CharacterMotion motion = null;
            Scene(() =>
            {
                motion = new GameObject("Hero").AddComponent<CharacterMotion>();
                motion.gameObject.AddComponent<Animator>();
            });
            // Negative input faces left (yaw 180), and Forward takes the size of the input, 0.5.
            // Zero input keeps the last facing.
            Engine.SetAxis("Horizontal", -0.5f);
            Engine.Frame();
            Assert.Equal(180f, motion.transform.localEulerAngles.y);
            Assert.Equal(0.5f, motion.GetComponent<Animator>().GetFloat("Forward"));
            Engine.SetAxis("Horizontal", 1f);
            Engine.Frame();
            Assert.Equal(0f, motion.transform.localEulerAngles.y);
            Assert.Equal(1f, motion.GetComponent<Animator>().GetFloat("Forward"));
            Engine.SetAxis("Horizontal", 0f);
            Engine.Frame();
            Assert.Equal(0f, motion.transform.localEulerAngles.y);
        }

        [Fact]
        public void CameraControllerShowsTheCameraOnThePlayerObject()
        {
            Renderer screen = null;
            Scene(() =>
            {
                // The controller finds this object by its Player tag and puts a playing webcam
                // texture on its material.
                screen = new GameObject("Screen") { tag = "Player" }.AddComponent<Renderer>();
                new GameObject("Controller").AddComponent<CameraController>();
            });
            Engine.Frame();
            var cam = Assert.IsType<WebCamTexture>(screen.material.mainTexture);
            Assert.True(cam.isPlaying);
        }

        [Fact]
        public void DontdestroyKeepsItsObjectAcrossAChangeOfScene()
        {
            GameObject kept = null, left = null;
            Scene(() =>
            {
                kept = new GameObject("Kept");
                kept.AddComponent<Dontdestroy>();
                left = new GameObject("Left");
            });
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Other");
            Engine.Frame();
            Assert.True(kept);
            Assert.False(left);
            Assert.NotNull(GameObject.Find("Other"));
            // Dontdestroy also sets the frame rate to 60.
            Assert.Equal(60, Application.targetFrameRate);
        }

        [Fact]
        public void SFXSoundRemovesItsObjectWhenItsSoundEnds()
        {
            SFXSound sfx = null;
            Scene(() =>
            {
                sfx = new GameObject("Sfx").AddComponent<SFXSound>();
                AudioSource audio = sfx.gameObject.AddComponent<AudioSource>();
                audio.clip = new AudioClip("coin", 0.5f);
                audio.Play();
            });
            sfx.Play();
            // The clip lasts 0.5 s, so the object is still present at 0.3 s and gone by 0.6 s.
            Engine.Run(0.3);
            Assert.True(sfx);
            Engine.Run(0.3);
            Assert.False(sfx);
        }
    }
}
