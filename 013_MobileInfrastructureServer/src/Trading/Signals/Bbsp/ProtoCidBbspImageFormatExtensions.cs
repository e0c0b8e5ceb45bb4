/*
 * Converts the protobuf Bbsp image format into the domain BbspTargetImageFormat, which tells
 * consumers whether the decoded image bytes are a picture or a PDF.
 */
using System;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Trading.Signals.Bbsp;

namespace Mobile.Infrastructure.Server.Trading.Signals.Bbsp
{
    public static class ProtoCidBbspImageFormatExtensions
    {
        public static BbspTargetImageFormat ToDomain(this ProtoCIDBbspImageFormat protoCidBbspImageFormat)
        {
            switch (protoCidBbspImageFormat)
            {
                case ProtoCIDBbspImageFormat.Image:
                    return BbspTargetImageFormat.Image;
                case ProtoCIDBbspImageFormat.Pdf:
                    return BbspTargetImageFormat.Pdf;
                // An unknown format throws with its value in the message, so a format the client
                // does not know is raised as an error rather than treated as an image.
                default:
                    throw new ArgumentOutOfRangeException(nameof(protoCidBbspImageFormat),
                        protoCidBbspImageFormat,
                        $"Unknown image format: {protoCidBbspImageFormat}");
            }
        }
    }
}
