/*
 * Declares a single Close method for objects that can be closed.
 */
using RenviNor;


public interface IClosable
{
    void Close();
}
