/*
 * Contract for an ad that can be closed and raises Appeared with itself.
 */
using System;

public interface IAdvertisment {
    event Action<IAdvertisment> Appeared;

    void Close();
}
