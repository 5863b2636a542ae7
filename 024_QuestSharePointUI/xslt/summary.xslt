<?xml version="1.0" encoding="utf-8"?>
<!-- The finish page summary of the discovery wizard: the servers chosen. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/discovering">
    <div>
      <b><xsl:value-of select="@caption" /></b>
      <xsl:for-each select="spinfos">
        <p><xsl:value-of select="@caption" /></p>
        <ul>
          <xsl:for-each select="spinfo">
            <li><xsl:value-of select="." /></li>
          </xsl:for-each>
        </ul>
      </xsl:for-each>
    </div>
  </xsl:template>
</xsl:stylesheet>
