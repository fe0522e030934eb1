/*
 * Image data as an IData, with no members of its own.
 */
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageData : IData { }
}
