using System.Collections.Generic;

public interface DigitalInputScrollListener<T>
{
    void BeforeTransition();
    void AfterTransition();
    void RemoveObjects(List<T> objectsToRemove);
}
