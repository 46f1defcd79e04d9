/*
 * Contract for objects that read and write their state through binary readers.
 */
namespace QuateRel.Serialization;

public interface IStateSerializable
{
    void Read(StateBinaryReader reader);
    
    void Write(StateBinaryWriter writer);
}
