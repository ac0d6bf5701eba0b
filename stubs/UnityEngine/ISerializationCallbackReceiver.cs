// Stand-in for UnityEngine.ISerializationCallbackReceiver (Unity engine): called around (de)serialization;
// JsonUtility calls it.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
