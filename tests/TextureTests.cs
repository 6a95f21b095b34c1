/*
 * Checks how TextureLoader loads textures on a later frame, shares and caches them, and clears the
 * cache, and how several dialog views attach under the panel and load their pictures. Tests
 * advance engine frames before asserting, and every answer the loader gives is recorded in
 * answers. CurBufferSize is compared with expected totals as textures are cached and removed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TextureTests : EngineTest
{
    readonly List<StTxtResponse> answers = new List<StTxtResponse>();

    public TextureTests()
    {
        Prefabs.Scene();
        Prefabs.Dialogs();
        Prefabs.Textures();
    }

    /// <summary>
    /// The loader is a shared singleton, so its cache persists across calls within a test.
    /// </summary>
    static TextureLoader Loader { get { return TextureLoader.getInstance(); } }

    [Fact]
    public void PictureLoadsOnALaterFrameOntoTheWidgetAndShowsIt()
    {
        var go = new GameObject("face");
        UITexture widget = go.AddComponent<UITexture>();
        var other = new GameObject("face2").AddComponent<UITexture>();
        // Two targets asking for the same path end up with the same texture object.
        TextureLoader.BeginLoad(go, "Persons/person_4.png", answers.Add);
        TextureLoader.BeginLoad(other.gameObject, "Persons/person_4.png", answers.Add);
        // The target stays hidden and nothing is answered until a later frame.
        Assert.False(go.activeSelf);
        Assert.Empty(answers);
        EngineHost.Frame();
        Assert.True(go.activeSelf);
        Assert.Equal(300, widget.mainTexture.width);
        Assert.Same(widget.mainTexture, other.mainTexture);
        Assert.Equal(2, answers.Count);
        // Only person_4 is cached at this point, giving a total of 1.
        Assert.Equal(1f, Loader.CurBufferSize);
        // A cached path answers at once, before any frame, with the same texture even with no
        // target.
        TextureLoader.BeginLoad(null, "Persons/person_4.png", answers.Add);
        Assert.Equal(3, answers.Count);
        Assert.Same(widget.mainTexture, answers[2].data.txt);
    }

    [Fact]
    public void MissingFileCallsBackEmptyAndBigVariantLoadsTheXFile()
    {
        var go = new GameObject("face").AddComponent<UITexture>().gameObject;
        // A missing file answers with a null texture, leaves the target hidden and caches nothing.
        TextureLoader.BeginLoad(go, "Persons/nobody.png", answers.Add);
        // The fifth argument true loads the _x variant, so bg.png becomes bg_x.png.
        TextureLoader.BeginLoad(null, "Backgrounds/bg.png", answers.Add, false, true);
        EngineHost.Frames(4);
        Assert.Null(answers[0].data.txt);
        Assert.False(go.activeSelf);
        Assert.False(Loader.isExisted("Persons/nobody.png"));
        Assert.Equal("Backgrounds/bg_x.png", answers[1].data.path);
        Assert.Equal(1024, answers[1].data.txt.width);
    }

    [Fact]
    public void PreloadShowsTheLoadingBoxAndTheCacheIsClearedByAgeTagAndPath()
    {
        // The loading box stays up until every listed texture has been answered.
        TextureLoader.BeginPreloadToCache(new List<string> { "Persons/person_4.png", "Language/title_three_star.png" }, true, answers.Add);
        Assert.NotNull(GameObject.Find("AlertLoadingBox(Clone)"));
        EngineHost.Frames(5);
        Assert.Null(GameObject.Find("AlertLoadingBox(Clone)"));
        Assert.Equal(2, answers.Count);
        // person_4 contributes 1 as before, so title_three_star adds 0.0625 to reach 1.0625.
        Assert.Equal(1.0625f, Loader.CurBufferSize);
        // After ClearCache(false) person_4 is gone while the Language texture stays.
        TextureLoader.ClearCache(false);
        Assert.False(Loader.isExisted("Persons/person_4.png"));
        Assert.True(Loader.isExisted("Language/title_three_star.png"));
        // After ClearCache(true) with keep in the list, the tagged person_4 and bg_x stay and
        // title_three_star is dropped.
        TextureLoader.BeginLoad(null, "Backgrounds/bg.png", null, true, true);
        TextureLoader.BeginLoad(null, "Persons/person_4.png", null, false, false, "keep");
        EngineHost.Frames(5);
        TextureLoader.BeginLoad(null, "Backgrounds/bg.png", null, false, true);
        TextureLoader.ClearCache(true, new List<string> { "keep" });
        Assert.False(Loader.isExisted("Language/title_three_star.png"));
        Assert.True(Loader.isExisted("Backgrounds/bg_x.png"));
        Assert.True(Loader.isExisted("Persons/person_4.png"));
        // Removing bg_x by path leaves person_4, so the size returns to 1.
        Loader.RemoveFromBufferByPath("Backgrounds/bg_x.png");
        Assert.False(Loader.isExisted("Backgrounds/bg_x.png"));
        Assert.Equal(1f, Loader.CurBufferSize);
    }

    [Fact]
    public void RenderersTurnFromBlackToTheTextureInWhite()
    {
        var model = new GameObject("model");
        Renderer body = model.AddComponent<MeshRenderer>();
        var head = new GameObject("head");
        head.transform.parent = model.transform;
        Renderer headRenderer = head.AddComponent<MeshRenderer>();
        // Each renderer gets its own material, turned black at once and white once the texture is
        // applied; one answer comes per renderer.
        TextureLoader.BeginLoadToRender(model, "Persons/person_4.png", answers.Add);
        Assert.Equal(Color.black, body.material.color);
        Assert.NotSame(body.material, headRenderer.material);
        EngineHost.Frames(3);
        Assert.Equal(Color.white, body.material.color);
        Assert.Equal(300, headRenderer.material.mainTexture.width);
        Assert.Equal(2, answers.Count);
    }

    [Fact]
    public void ViewsSitUnderThePanelAtTheirDepthAndLoadTheirPictures()
    {
        // Each view places itself under Panel at the negative of its configured z start.
        var explore = Prefabs.Open<ExploreLevelDialogView>("ScenePrefabs/Dialogs/ExploreLevelDialog");
        var threeStar = Prefabs.Open<ThreeStarDialogView>("ScenePrefabs/Dialogs/ThreeStarDialog");
        var endless = Prefabs.Open<EndLessRankDialogView>("ScenePrefabs/Dialogs/EndLessRankDialog");
        Assert.Equal("Panel", explore.transform.parent.name);
        Assert.Equal(-BaseUIView.dicConfigZStart[explore.configViewType], explore.transform.localPosition.z);
        Assert.Equal(-BaseUIView.dicConfigZStart[threeStar.configViewType], threeStar.transform.localPosition.z);
        Assert.Equal("Panel", endless.transform.parent.name);
        // Show reactivates a hidden view.
        endless.gameObject.SetActive(false);
        endless.Show();
        Assert.True(endless.gameObject.activeSelf);
        // SetTitle loads the named picture into the title texture on a later frame.
        threeStar.SetTitle("title_three_star.png");
        EngineHost.Frames(3);
        Assert.Equal(256, threeStar.titleTexGo.GetComponent<UITexture>().mainTexture.width);
        Assert.True(explore.people.gameObject.activeSelf);
        // The people widget fades in: alpha is at most 0.5 after three frames and reaches 1 after
        // another half second.
        Assert.InRange(explore.people.alpha, 0f, 0.5f);
        EngineHost.Run(0.5f);
        Assert.Equal(1f, explore.people.alpha);
    }

    [Fact]
    public void MoraleBonusAsksForTheAwardsDialogWhileEnabled()
    {
        var morale = Prefabs.Open<MoraleBonusDialogView>("ScenePrefabs/Dialogs/MoraleBonusDialog");
        Assert.Equal("Panel", morale.transform.parent.name);
        // The flag follows the view's active state: set while active, cleared on deactivation, set
        // again by Show.
        Assert.True(NetLoading.needShowAwardsDialog);
        morale.gameObject.SetActive(false);
        Assert.False(NetLoading.needShowAwardsDialog);
        morale.Show();
        Assert.True(NetLoading.needShowAwardsDialog);
        morale.gameObject.SetActive(false);
    }
}
