/*
 * Runs a script that adds both dynamic-batching help labels and then a GUI pass, and checks that
 * each label's text reaches console output.
 */
using Xunit;

public class BatchingHelpTests : SceneTest
{
    [Fact]
    public void EachHelpLabelPrintsItsTextInAGuiPass()
    {
        var text = Output("add MB_PrepareObjectsForDynamicBatchingDescription\nadd MB_BatchPrepareObjectsForDynamicBatchingDescription\ngui");
        Assert.Contains("Output has been set to 'bakeMeshAssetsInPlace' on the Mesh Baker", text);
        Assert.Contains("This scene has added a BatchPrefabBaker component", text);
    }
}
