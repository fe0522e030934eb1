/*
 * Sequence data as an IData, with no members of its own.
 */
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceData : IData { }
}
