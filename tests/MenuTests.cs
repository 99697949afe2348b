/*
 * Loads the Menu scene and checks its behaviours over simulated time: a Fire1 press asks for the
 * demo, analytics gets a project id, and objects turn, scroll and move at rates fixed by their
 * values after one second.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void Fire1AsksForTheDemo()
    {
        Load("Menu");
        Run("frames 1");
        Assert.Null(Application.requestedLevel);
        // Pressed buttons are cleared at the end of each frame, so the press and the frame that
        // reads it belong in the same Run.
        Run("press Fire1", "frames 1");
        Assert.Equal("Demo", Application.requestedLevel);
    }

    [Fact]
    public void AnalyticsStartWithTheProjectId()
    {
        // Clearing the id first shows that loading the menu sets it.
        UnityAnalytics.projectId = null;
        Load("Menu");
        Assert.Equal("YOUR_UNITY_ANALYTICS_PROJECT_ID", UnityAnalytics.projectId);
    }

    // The load runs a frame, so 59 more make a second.
    [Fact]
    public void ObjectsTurnRotateScrollAndMove()
    {
        Load("Menu");
        Run("frames 59");
        // After one second, 45 degrees, 90 degrees, an offset of 0.1 and one unit of z give the
        // rates per second.
        Assert.Equal(45f, Object("Looker").transform.rotation.eulerAngles.y, 2);
        Vector3 billboard = Object("Billboard").transform.rotation.eulerAngles;
        Assert.Equal(196.70f, billboard.y, 2);
        Assert.Equal(0f, billboard.x, 2);
        Assert.Equal(0f, billboard.z, 2);
        Assert.Equal(90f, Object("Spinner").transform.rotation.eulerAngles.y, 2);
        Assert.Equal(0.1f, Find<Renderer>("Background").materials[0].GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(1f, Object("Walker").transform.position.z, 3);

        Run("disable ButtonWatcher Button", "frames 1");
        Assert.False(Find<temp>("ButtonWatcher").isButtonEnabled);
    }

    [Fact]
    public void NoTargetKeepsTheTurnAndAHiddenRendererGetsNoOffset()
    {
        Load("Menu");
        Renderer renderer = Find<Renderer>("Background");
        renderer.enabled = false;
        Run("frames 59");
        Assert.Equal(30f, Object("IdleLooker").transform.rotation.eulerAngles.y, 2);
        // 1/600 is a tenth of the load frame's 1/60 s, and it is kept while the renderer is off.
        // Once shown, 60 more frames give 0.2, which is two seconds' worth.
        Assert.Equal(1f / 600, renderer.materials[0].GetTextureOffset("_MainTex").x, 4);

        renderer.enabled = true;
        Run("frames 60");
        Assert.Equal(0.2f, renderer.materials[0].GetTextureOffset("_MainTex").x, 3);
    }
}
