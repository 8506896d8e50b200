/// <summary>
/// Factory whose init loads nothing, so spawnObject must be assigned before spawning.
/// </summary>
public class teachArrawFactory : factory<teachArrawFactory> {

    public teachArrawFactory() : base() {
        
    }

    public override void init() {

    }
}
