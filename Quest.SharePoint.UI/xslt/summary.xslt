<?xml version="1.0" encoding="utf-8"?>
<!-- The finish page summaries of the discovery wizard (the servers chosen) and of the gathering-job wizard. -->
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
  <!-- The gathering job: its name, collector, servers, what it gathers and when. -->
  <xsl:template match="/job">
    <div>
      <b><xsl:value-of select="name" /></b>
      <p><xsl:value-of select="description" /></p>
      <p>Collector: <xsl:value-of select="dc" /></p>
      <ul>
        <xsl:for-each select="sps/sp | sources/source | schedules/schedule">
          <li><xsl:value-of select="." /></li>
        </xsl:for-each>
      </ul>
    </div>
  </xsl:template>
</xsl:stylesheet>
