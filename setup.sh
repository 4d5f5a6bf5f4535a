#!/usr/bin/env bash
# Installs, as root on a new Debian machine, all that the build, the tests and the game need.
set -euo pipefail
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y --no-install-recommends libfreeimage-dev libfreetype-dev ffmpeg fonts-dejavu-core \
    libsdl2-2.0-0 libopenal-dev libgl1-mesa-dri xvfb xauth
# The content builder looks for ffmpeg and ffprobe under these names.
ln -sf /usr/bin/ffmpeg /usr/local/bin/mgcb-ffmpeg
ln -sf /usr/bin/ffprobe /usr/local/bin/mgcb-ffprobe
dotnet tool restore
