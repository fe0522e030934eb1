/*
 * Structure data as an IData, with no members of its own.
 */
using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    public interface IStructureData : IData { }
}
